/*
 * Loads the game scene in the background, or the tutorial scene until TutorialCompleted is 1,
 * while a loading bar fills.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingManager : MonoBehaviour {
    AsyncOperation loadLevel;

    void Start() {
        if (!PlayerPrefs.HasKey("TutorialCompleted")) {
            PlayerPrefs.SetInt("TutorialCompleted", 0);
        }
        if (PlayerPrefs.GetInt("TutorialCompleted") == 1) {
            loadLevel = SceneManager.LoadSceneAsync("GameScene");
        }
        else {
            loadLevel = SceneManager.LoadSceneAsync("TutorialScene");
        }
        // Holds the loaded scene back, since progress stops at 0.9 until activation is allowed.
        loadLevel.allowSceneActivation = false;
    }

    void Update() {
        // Adds 0.01 each frame, so the bar takes at least 100 frames even if loading finishes
        // sooner.
        GameObject.Find("LoadingBar").GetComponent<Image>().fillAmount += 0.01f;
        if (loadLevel.progress >= 0.9f && GameObject.Find("LoadingBar").GetComponent<Image>().fillAmount >= 1.0f) {
            loadLevel.allowSceneActivation = true;
        }
    }
}
