/*
 * Animates a heart Image's fillAmount by 0.025 per frame, up to 1 on reload and down to 0 on pour.
 * That takes 40 frames to go from empty to full, while state reports 1 or 0 for GameManagerScript.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeartEffect : MonoBehaviour
{
    private bool pour = false;
    private bool reload = false;
    public int state = 1;

    void Start()
    {

    }

    void Update()
    {
        // If both flags are set, this block clears pour first, so reloading wins.
        if(reload)
        {
            pour = false;
            if(GetComponent<Image>().fillAmount < 1)
            GetComponent<Image>().fillAmount += 0.025f;
            else
            {
                reload = false;
            }
        }
        if(pour)
        {
            reload = false;
            if (GetComponent<Image>().fillAmount > 0)
            GetComponent<Image>().fillAmount -= 0.025f;
            else
            {
                pour = false;
            }
        }
    }

    public void ReloadHeart()
    {
        reload = true;
        state = 1;
    }

    public void PourHeart()
    {
        
        pour = true;
        state = 0;
    }



}
