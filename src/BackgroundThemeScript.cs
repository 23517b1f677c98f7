/*
 * Plays one clip from audioList on the attached AudioSource, saving the chosen index in
 * PlayerPrefs so the same clip starts next launch, and steps to the next clip on each
 * ChangeBackgroundTheme call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;




public class BackgroundThemeScript : MonoBehaviour
{



    // Start is called before the first frame update
    public List<AudioClip> audioList;

    private int audioIndex;

    void Start()
    {
        // On first launch the stored index starts at 0.
        if (!PlayerPrefs.HasKey("AudioIndex"))
        {
            PlayerPrefs.SetInt("AudioIndex", 0);
        }

        audioIndex = PlayerPrefs.GetInt("AudioIndex");

        GetComponent<AudioSource>().Stop();

        GetComponent<AudioSource>().clip = audioList[audioIndex];

        GetComponent<AudioSource>().Play();

    }

    // Update is called once per frame
    void Update()
    {




    }

    public void ChangeBackgroundTheme()
    {
        audioIndex++;

        // Wraps past the last clip, e.g. with 3 clips index 2 becomes 3, then 0.
        audioIndex %= audioList.Count;

        Debug.Log("AudioIndex :" + audioIndex);

        // Saved so Start restores this clip next time.
        PlayerPrefs.SetInt("AudioIndex", audioIndex);

        GetComponent<AudioSource>().Stop();

        GetComponent<AudioSource>().clip = audioList[audioIndex];

        GetComponent<AudioSource>().Play();

    }
}
