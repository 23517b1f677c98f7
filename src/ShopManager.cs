/*
 * Runs the swatter shop: it holds per-swatter stats and prices, tracks ownership in PlayerPrefs
 * and paints each BuyPanel to match. Swatter N, from 1 to 15, has a key "SwatterN" holding 0 for
 * not owned, 1 for in use and 2 for owned but idle, and a shared "CurrentSwatter" key names the
 * one in use. Start marks the first swatter as owned and in use when its key is missing, then
 * colors the panels and swaps button sprites by state. SetSwatter buys or equips a swatter,
 * charging "Coins" only when it was unowned, and moves the in-use marker. It then copies that
 * swatter's stats into PlayerPrefs and onto the SwatterScript.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {

    GameObject MenuPanel;
    GameObject ShopPanel;

    /// <summary>
    /// Must equal the entry count of both lists and the number of BuyPanel objects, since Start
    /// loops over all of them with it.
    /// </summary>
    int swatterCount = 15;
    /// <summary>
    /// One four-float row per swatter, indexed by id - 1, read in order as SwatterSize,
    /// SwatterSpeed, SwatterRotate and SwatterCenterFar.
    /// </summary>
    List<float[]> SwatterStats;
    /// <summary>
    /// Price per swatter, indexed by id - 1; the first is 0, matching the swatter that is marked
    /// owned on first run.
    /// </summary>
    List<int> SwatterCost;

    void Start () {
		// Set Stats
        SwatterStats = new List<float[]> ();
        SwatterStats.Add (new float[] { 0.65f, 100f, 1.5f, 2.72f });
        SwatterStats.Add (new float[] { 0.65f, 100f, 1.5f, 2.72f });
        SwatterStats.Add (new float[] { 0.65f, 100f, 1.5f, 2.72f });
        SwatterStats.Add (new float[] { 0.65f, 100f, 1.5f, 2.72f });
        SwatterStats.Add (new float[] { 0.65f, 100f, 1.5f, 2.72f });
        SwatterStats.Add (new float[] { 0.65f, 100f, 1.5f, 2.72f });
        SwatterStats.Add (new float[] { 0.65f, 100f, 1.5f, 2.72f });
        SwatterStats.Add (new float[] { 0.65f, 100f, 1.5f, 2.72f });
        SwatterStats.Add (new float[] { 0.65f, 100f, 1.5f, 2.72f });
        SwatterStats.Add (new float[] { 0.65f, 100f, 1.5f, 2.72f });

        // Swatters 11 to 13 share this row; 14 and 15 each have their own.
        SwatterStats.Add (new float[] { 0.6f, 120f, 1.75f, 2.72f });
        SwatterStats.Add (new float[] { 0.6f, 120f, 1.75f, 2.72f });
        SwatterStats.Add (new float[] { 0.6f, 120f, 1.75f, 2.72f });

        SwatterStats.Add (new float[] { 0.625f, 150f, 2f, 2.71f });

        SwatterStats.Add (new float[] { 0.73f, 200f, 2.5f, 2.74f });

        // Set Costs
        SwatterCost = new List<int> ();
        SwatterCost.Add (0);
        SwatterCost.Add (20);
        SwatterCost.Add (20);
        SwatterCost.Add (20);
        SwatterCost.Add (20);
        SwatterCost.Add (20);
        SwatterCost.Add (20);
        SwatterCost.Add (20);
        SwatterCost.Add (20);
        SwatterCost.Add (20);

        SwatterCost.Add (50);
        SwatterCost.Add (50);
        SwatterCost.Add (50);

        SwatterCost.Add (75);

        SwatterCost.Add (150);

		// Set Datas
        for (int i = 0; i < swatterCount; i++) {
            // A missing key starts that swatter as unowned, except swatter 1, which is marked in
            // use and made current.
            if (!PlayerPrefs.HasKey ("Swatter" + (i + 1))) {
                PlayerPrefs.SetInt ("Swatter" + (i + 1), 0);
                if (i == 0) {
                    PlayerPrefs.SetInt ("Swatter" + (i + 1), 1);
                    PlayerPrefs.SetInt ("CurrentSwatter", 1);
                }
            }

            // GameObject.Find sees only active objects, so every BuyPanel must be active here; the
            // shop panel is hidden only after this loop.
            GameObject BuyPanel = GameObject.Find ("BuyPanel" + (i + 1));
            Button[] btnChilds = BuyPanel.GetComponentsInChildren<Button> ();
            // Both owned states, 1 and 2, get the highlight color; unowned panels keep their scene
            // color.
            if (PlayerPrefs.GetInt ("Swatter" + (i + 1)) != 0) {
                BuyPanel.GetComponent<Image> ().color = new Color (250f / 255f, 190f / 255f, 20f / 255f, 1.0f);
            }
            foreach (Button child in btnChilds) {
                // Only the child named "Button" is restyled, and state 0 leaves its scene-set
                // sprite and text untouched.
                if (child.gameObject.name == "Button") {
                    if (PlayerPrefs.GetInt ("Swatter" + (i + 1)) == 1) {
                        child.gameObject.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Sprites/inuse");
                        child.GetComponentInChildren<Text> ().text = string.Empty;
                    }
                    else if (PlayerPrefs.GetInt ("Swatter" + (i + 1)) == 2) {
                        child.gameObject.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Sprites/use");
                        child.GetComponentInChildren<Text> ().text = string.Empty;
                    }
                }
            }
        }

        // Cached before hiding, because Home and Shop can't find a hidden ShopPanel by name.
        ShopPanel = GameObject.Find ("ShopPanel");
        MenuPanel = GameObject.Find ("MenuPanel");
        ShopPanel.SetActive (false);
    }

    void Update () {
    }

    public void Home () {
        MenuPanel.SetActive (true);
        ShopPanel.SetActive (false);
    }

    public void Shop () {
        MenuPanel.SetActive (false);
        ShopPanel.SetActive (true);
        // Refreshes the coin label each time the shop opens; a missing Coins key reads as 0.
        GameObject.Find ("ShopCoinsText").GetComponent<Text> ().text = string.Empty + PlayerPrefs.GetInt ("Coins") + " F";
    }

    /// <summary>
    /// The id is 1-based, matching the BuyPanel and Swatter key suffixes. With 60 coins and swatter
    /// 11 unowned, SwatterCost[10] is 50, so coins drop to 10 and swatter 11 becomes current. For
    /// swatter 14, which costs 75, the call returns with nothing changed. A swatter in state 2
    /// matches neither branch and is equipped with no charge.
    /// </summary>
    public void SetSwatter (int id) {
        Debug.Log ("Hebele" + id);
        if (PlayerPrefs.GetInt ("Swatter" + id) == 1) return;
        if (PlayerPrefs.GetInt ("Swatter" + id) == 0 && SwatterCost[id - 1] <= PlayerPrefs.GetInt ("Coins")) {
            PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - SwatterCost[id - 1]);
        }
        else if (PlayerPrefs.GetInt ("Swatter" + id) == 0 && SwatterCost[id - 1] > PlayerPrefs.GetInt ("Coins")) {
            return;
        }

        int currentSwatter = PlayerPrefs.GetInt ("CurrentSwatter");
        int newSwatter = id;

        // The previous swatter's panel is repainted as owned but idle before the new one is marked
        // in use.
        GameObject preBuyPanel = GameObject.Find ("BuyPanel" + currentSwatter);
        Button[] preBtnChilds = preBuyPanel.GetComponentsInChildren<Button> ();
        preBuyPanel.GetComponent<Image> ().color = new Color (250f / 255f, 190f / 255f, 20f / 255f, 1.0f);
        foreach (Button child in preBtnChilds) {
            if (child.gameObject.name == "Button") {
                child.gameObject.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Sprites/use");
                child.GetComponentInChildren<Text> ().text = string.Empty;
            }
        }

        GameObject BuyPanel = GameObject.Find ("BuyPanel" + newSwatter);
        Button[] btnChilds = BuyPanel.GetComponentsInChildren<Button> ();

        BuyPanel.GetComponent<Image> ().color = new Color (250f / 255f, 190f / 255f, 20f / 255f, 1.0f);
        foreach (Button child in btnChilds) {
            if (child.gameObject.name == "Button") {
                child.gameObject.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Sprites/inuse");
                child.GetComponentInChildren<Text> ().text = string.Empty;
            }
        }

        GameObject.Find ("ShopCoinsText").GetComponent<Text> ().text = string.Empty + PlayerPrefs.GetInt ("Coins") + " F";

        // The stored states are written after the panels are drawn; the sprite path below reads
        // CurrentSwatter back, so choosing swatter 11 loads Sprites/Swatter/Swatter-11.
        PlayerPrefs.SetInt ("CurrentSwatter", newSwatter);

        PlayerPrefs.SetInt ("Swatter" + currentSwatter, 2);
        PlayerPrefs.SetInt ("Swatter" + newSwatter, 1);

        GameObject.Find ("SwatterObject").GetComponentInChildren<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Sprites/Swatter/Swatter-" + PlayerPrefs.GetInt ("CurrentSwatter"));

        // Stats are written to PlayerPrefs and then read back onto the live SwatterScript; swatter
        // 15 gives size 0.73, speed 200, rotate 2.5 and SwatterCenterFar 2.74.
        PlayerPrefs.SetFloat ("SwatterSize", SwatterStats[newSwatter - 1][0]);
        PlayerPrefs.SetFloat ("SwatterSpeed", SwatterStats[newSwatter - 1][1]);
        PlayerPrefs.SetFloat ("SwatterRotate", SwatterStats[newSwatter - 1][2]);
        PlayerPrefs.SetFloat ("SwatterCenterFar", SwatterStats[newSwatter - 1][3]);

        GameObject.Find ("SwatterObject").GetComponent<SwatterScript> ().swatterCenterFar = PlayerPrefs.GetFloat ("SwatterCenterFar");
        GameObject.Find ("SwatterObject").GetComponent<SwatterScript> ().rotateSpeed = PlayerPrefs.GetFloat ("SwatterRotate");
        GameObject.Find ("SwatterObject").GetComponent<SwatterScript> ().swatterSpeed = PlayerPrefs.GetFloat ("SwatterSpeed");
        GameObject.Find ("SwatterObject").GetComponent<SwatterScript> ().swatterSize = PlayerPrefs.GetFloat ("SwatterSize");
    }
}
