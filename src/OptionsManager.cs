/*
 * Keeps the options screen in step with two stored on/off flags, "Music" and "Effect", and
 * switches between the menu and options panels. Start fills in any missing flag as on, paints both
 * toggle buttons and their labels from the stored values, and applies the music flag to the
 * MainAudio volume. It then caches the two panels and hides the options panel. Music and Effect
 * flip a flag, save it to PlayerPrefs and repaint the matching button the same way Start does, so
 * the visuals and the stored value stay paired. The panel methods use the references Start caches,
 * so they must not run before Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsManager : MonoBehaviour {

    /// <summary>
    /// Cached in Start while the panels are still active, because GameObject.Find returns only
    /// active objects and these panels get hidden later.
    /// </summary>
    GameObject MenuPanel;
    GameObject OptionsPanel;

    /// <summary>
    /// Missing keys default to 1, so a first run starts with music and effects on.
    /// </summary>
    void Start () {
        // Initialize effect if not initialized.
        if (!PlayerPrefs.HasKey ("Effect")) {
            PlayerPrefs.SetInt ("Effect", 1);
        }

        // Initialize music if not initialized.
        if (!PlayerPrefs.HasKey ("Music")) {
            PlayerPrefs.SetInt ("Music", 1);
        }

        // Music Setting
        if (PlayerPrefs.GetInt ("Music") == 0) {
            // Only a stored 0 shows the off sprite pair and the OFF label, and silences MainAudio.
            GameObject musicButton = GameObject.Find ("MusicButton");
            musicButton.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Sprites/Button/OptionsMenu/FlyoutOptionsButton-14");
            SpriteState st = new SpriteState ();
            st.pressedSprite = Resources.Load<Sprite> ("Sprites/Button/OptionsMenu/FlyoutOptionsButton-13");
            musicButton.GetComponent<Button> ().spriteState = st;
            GameObject.Find ("MusicText").GetComponent<Text> ().text = "Music : OFF";
            GameObject.Find ("MainAudio").GetComponent<AudioSource> ().volume = 0f; 
		} else {
            // Any nonzero value counts as on, not just 1, and restores full volume.
            GameObject musicButton = GameObject.Find ("MusicButton");
            musicButton.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Sprites/Button/OptionsMenu/FlyoutOptionsButton-15");
            SpriteState st = new SpriteState ();
            st.pressedSprite = Resources.Load<Sprite> ("Sprites/Button/OptionsMenu/FlyoutOptionsButton-16");
            musicButton.GetComponent<Button> ().spriteState = st;
            GameObject.Find ("MusicText").GetComponent<Text> ().text = "Music : ON";
            GameObject.Find ("MainAudio").GetComponent<AudioSource> ().volume = 1f; 
        }

        // Effect Setting
        if (PlayerPrefs.GetInt ("Effect") == 0) {
            // For effects only the button and its label change here; no audio is touched.
            GameObject effectButton = GameObject.Find ("EffectsButton");
            effectButton.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Sprites/Button/OptionsMenu/FlyoutOptionsButton-10");
            SpriteState st = new SpriteState ();
            st.pressedSprite = Resources.Load<Sprite> ("Sprites/Button/OptionsMenu/FlyoutOptionsButton-09");
            effectButton.GetComponent<Button> ().spriteState = st;
            GameObject.Find ("EffectsText").GetComponent<Text> ().text = "Effects : OFF";
        } else {
            GameObject effectButton = GameObject.Find ("EffectsButton");
            effectButton.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Sprites/Button/OptionsMenu/FlyoutOptionsButton-12");
            SpriteState st = new SpriteState ();
            st.pressedSprite = Resources.Load<Sprite> ("Sprites/Button/OptionsMenu/FlyoutOptionsButton-11");
            effectButton.GetComponent<Button> ().spriteState = st;
            GameObject.Find ("EffectsText").GetComponent<Text> ().text = "Effects : ON";

        }

        // The options panel is found first and hidden after, because once it is inactive
        // GameObject.Find would no longer see it and OptionsPanel would stay null.
        OptionsPanel = GameObject.Find ("OptionsPanel");
        MenuPanel = GameObject.Find ("MenuPanel");
        OptionsPanel.SetActive (false);
    }

    void Update () {
    }

    /// <summary>
    /// Swaps visibility through the cached fields, since a hidden panel can't be found by name.
    /// </summary>
    public void Options () {
        MenuPanel.SetActive (false);
        OptionsPanel.SetActive (true);
    }

    public void Home () {
        MenuPanel.SetActive (true);
        OptionsPanel.SetActive (false);
    }

    /// <summary>
    /// Opens an external page through Application.OpenURL.
    /// </summary>
    public void Like () {
        Application.OpenURL ("https://www.facebook.com/ExampleGamesPage/");
    }

    public void Follow () {
        Application.OpenURL ("https://twitter.com/ExampleGamesApps?lang=tr");
    }

    public void Subscribe () {
        Application.OpenURL ("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
    }

    /// <summary>
    /// Delegates to the BackgroundThemeScript on MainAudio; if that object or component is missing
    /// when this is called, the chained call throws a NullReferenceException.
    /// </summary>
    public void ChangeTrack () {
        GameObject.Find ("MainAudio").GetComponent<BackgroundThemeScript> ().ChangeBackgroundTheme ();
    }

    /// <summary>
    /// Flips the stored music flag. A value of exactly 1 becomes 0, with the off visuals and volume
    /// 0. Any other value, including a missing key that GetInt reads as 0, becomes 1, with the on
    /// visuals and full volume. For example, a stored 1 leaves the label "Music : OFF" and
    /// PlayerPrefs holding 0.
    /// </summary>
    public void Music () {
        if (PlayerPrefs.GetInt ("Music") == 1) {
            GameObject musicButton = GameObject.Find ("MusicButton");
            musicButton.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Sprites/Button/OptionsMenu/FlyoutOptionsButton-14");
            SpriteState st = new SpriteState ();
            st.pressedSprite = Resources.Load<Sprite> ("Sprites/Button/OptionsMenu/FlyoutOptionsButton-13");
            musicButton.GetComponent<Button> ().spriteState = st;
            GameObject.Find ("MusicText").GetComponent<Text> ().text = "Music : OFF";
            PlayerPrefs.SetInt ("Music", 0);
            GameObject.Find ("MainAudio").GetComponent<AudioSource> ().volume = 0f;
		} 
		else {
            GameObject musicButton = GameObject.Find ("MusicButton");
            musicButton.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Sprites/Button/OptionsMenu/FlyoutOptionsButton-15");
            SpriteState st = new SpriteState ();
            st.pressedSprite = Resources.Load<Sprite> ("Sprites/Button/OptionsMenu/FlyoutOptionsButton-16");
            musicButton.GetComponent<Button> ().spriteState = st;
            GameObject.Find ("MusicText").GetComponent<Text> ().text = "Music : ON";
            PlayerPrefs.SetInt ("Music", 1);
            GameObject.Find ("MainAudio").GetComponent<AudioSource> ().volume = 1f;
        }
    }

    /// <summary>
    /// Mirrors Music for the "Effect" key but changes no AudioSource; only the stored flag and the
    /// button change.
    /// </summary>
    public void Effect () {
        
        if (PlayerPrefs.GetInt ("Effect") == 1) {
            GameObject effectButton = GameObject.Find ("EffectsButton");
            effectButton.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Sprites/Button/OptionsMenu/FlyoutOptionsButton-10");
            SpriteState st = new SpriteState ();
            st.pressedSprite = Resources.Load<Sprite> ("Sprites/Button/OptionsMenu/FlyoutOptionsButton-09");
            effectButton.GetComponent<Button> ().spriteState = st;
            GameObject.Find ("EffectsText").GetComponent<Text> ().text = "Effects : OFF";
            PlayerPrefs.SetInt ("Effect", 0);
        } else {
            GameObject effectButton = GameObject.Find ("EffectsButton");
            effectButton.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Sprites/Button/OptionsMenu/FlyoutOptionsButton-12");
            SpriteState st = new SpriteState ();
            st.pressedSprite = Resources.Load<Sprite> ("Sprites/Button/OptionsMenu/FlyoutOptionsButton-11");
            effectButton.GetComponent<Button> ().spriteState = st;
            GameObject.Find ("EffectsText").GetComponent<Text> ().text = "Effects : ON";
            PlayerPrefs.SetInt ("Effect", 1);
        }
    }
}
