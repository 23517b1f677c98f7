/*
 * Builds the objects of the two scenes the game uses, with the names and components its scripts
 * look up through GameObject.Find and GetComponent. Start resets the engine and the service
 * singletons, registers Build as Engine.buildScene, loads the scene and runs one frame, so each
 * active script's Start runs. Later scene switches also come through Build by way of
 * Engine.LoadScene. Objects join Engine.scene in the order they are created, which is the order
 * Find searches them and Frame runs their scripts in.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects with the names, components, parents and inspector values that the
/// game's scripts look up; there are no scene files and no art.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Starts the game fresh at the named scene and runs its first frame: what a launch of the app does.
	/// </summary>
	public static void Start (string name) {
		// Restores normal time, drops any queued touch and the Social platform, and rereads
		// PlayerPrefs from their file, so a start sees what an earlier run saved.
		Engine.Reset ();
		// New singletons, so leaderboard scores, achievements and ad state never carry over from a
		// previous start.
		PlayGamesPlatform.Instance = new PlayGamesPlatform ();
		RewardBasedVideoAd.Instance = new RewardBasedVideoAd ();
		// Must be set before LoadScene, which calls buildScene.
		Engine.buildScene = Build;
		Engine.LoadScene (name);
		Engine.Frame ();
	}

	public static void Build (string name) {
		// Any other name builds nothing but prints a line.
		if (name == "LoadingScene") LoadingScene ();
		else if (name == "GameScene") GameScene ();
		else Console.WriteLine (name + ": an empty scene, no script of the game belongs to it");
	}

	public static void LoadingScene () {
		// The bar begins empty.
		Add ("LoadingBar").AddComponent<Image> ().fillAmount = 0f;
		Add ("LoadingManager").AddComponent<LoadingManager> ();
	}

	public static void GameScene () {
		// The camera stays at the origin, so Engine.Frame turns a tap at world point 1 2 into
		// mouse position 1 2 and ScreenToWorldPoint turns it back to the same point.
		Add ("Main Camera").AddComponent<Camera> ();
		Add ("GameManager").AddComponent<GameManagerScript> ();
		Add ("MenuManager").AddComponent<MenuManager> ();
		Add ("OptionsManager").AddComponent<OptionsManager> ();
		Add ("ShopManager").AddComponent<ShopManager> ();

		// The prefabs stay out of the scene; fly[0] is the coin fly, fly[1] to fly[5] one a level.
		GameObject[] flies = new GameObject[6];
		for (int i = 0; i < flies.Length; i++) {
			// Names CoinFly, Fly1 to Fly5; the "Fly" tag is copied to each clone by Instantiate.
			flies[i] = Add (i == 0 ? "CoinFly" : "Fly" + i);
			flies[i].tag = "Fly";
			flies[i].AddComponent<FlyScript> ().coins = i == 0;
			flies[i].AddComponent<Animator> ();
			flies[i].AddComponent<AudioSource> ();
			// With no gravity a clone does not fall when it first appears.
			flies[i].AddComponent<Rigidbody2D> ().gravityScale = 0f;
			flies[i].AddComponent<BoxCollider2D> ().size = new Vector2 (0.5f, 0.5f);
			flies[i].AddComponent<SpriteRenderer> ();
			// Out of the scene, a prefab never gets Start or Update and Find cannot see it, yet
			// Instantiate can still copy it.
			Engine.scene.Remove (flies[i]);
		}
		Add ("FlySpawner").AddComponent<FlySpawner> ().fly = flies;

		// Across the whole width below the screen, where slapped flies fall.
		GameObject furnace = Add ("FlyFurnace");
		furnace.transform.position = new Vector3 (0f, -9f, 0f);
		furnace.AddComponent<FlyFurnaceScript> ();
		BoxCollider2D furnaceZone = furnace.AddComponent<BoxCollider2D> ();
		furnaceZone.isTrigger = true;
		// Centred at y -9 and 2 high, the zone meets a fly's 0.5 box when their centres are less
		// than (2 + 0.5) / 2 = 1.25 apart, so from y -7.75 down to -10.25, and Engine calls
		// OnTriggerEnter2D once as the overlap begins.
		furnaceZone.size = new Vector2 (40f, 2f);

		GameObject swatter = Add ("SwatterObject");
		swatter.transform.position = new Vector3 (0f, -15f, 0f);
		swatter.AddComponent<SwatterScript> ();
		// The sprite sits on the child; GetComponentInChildren finds it because the parent has no
		// SpriteRenderer.
		Add ("Swatter", swatter).AddComponent<SpriteRenderer> ();

		GameObject quad = Add ("Quad");
		// Four blank vertices and no colours until a script sets them; Show prints "none"
		// meanwhile.
		quad.AddComponent<MeshFilter> ().mesh = new Mesh { name = "Quad", vertices = new Vector3[4] };
		GradientScript gradient = quad.AddComponent<GradientScript> ();
		gradient.topColors = new List<Color> { new Color (0.4f, 0.8f, 1f, 1f), new Color (1f, 0.7f, 0.4f, 1f), new Color (0.6f, 1f, 0.6f, 1f) };
		gradient.bottomColors = new List<Color> { new Color (0.1f, 0.3f, 0.8f, 1f), new Color (0.8f, 0.2f, 0.3f, 1f), new Color (0.1f, 0.5f, 0.2f, 1f) };

		GameObject mainAudio = Add ("MainAudio");
		mainAudio.AddComponent<AudioSource> ();
		mainAudio.AddComponent<BackgroundThemeScript> ().audioList = new List<AudioClip> {
			new AudioClip { name = "Theme1" }, new AudioClip { name = "Theme2" }, new AudioClip { name = "Theme3" } };
		foreach (string sound in new[] { "GameOver", "Laugh1", "Laugh2", "Laugh3" })
			Add (sound).AddComponent<AudioSource> ();

		// UI
		Add ("CoinsText").AddComponent<Text> ();

		GameObject menuPanel = Add ("MenuPanel");
		// The RectTransform replaces the default Transform before any children are added, so they
		// take the new one as their parent.
		menuPanel.AddComponent<RectTransform> ();
		Add ("BestScoreText", menuPanel).AddComponent<Text> ();
		Add ("LastScoreText", Add ("LastScoreField", menuPanel)).AddComponent<Text> ();

		GameObject gamePanel = Add ("GamePanel");
		gamePanel.AddComponent<RectTransform> ();
		Add ("ScoreText", gamePanel).AddComponent<Text> ().text = "0";
		GameObject scoreImage = Add ("ScoreImage", gamePanel);
		scoreImage.AddComponent<Image> ();
		scoreImage.AddComponent<Animator> ();
		Add ("InvasionBar", gamePanel).AddComponent<Image> ().fillAmount = 0f;
		Add ("InvasionText", gamePanel).AddComponent<Text> ().text = "0 / 5";
		// Heart1 to Heart3 match the fill bars Show prints.
		for (int i = 1; i <= 3; i++) {
			GameObject heart = Add ("Heart" + i, gamePanel);
			heart.AddComponent<Image> ();
			heart.AddComponent<HeartEffect> ();
		}
		GameObject pauseButton = Add ("PauseButton", gamePanel);
		// Resources.Load returns a placeholder named after its path, so Show prints the path as
		// the sprite name.
		pauseButton.AddComponent<Image> ().sprite = Resources.Load<Sprite> ("Sprites/Button/PauseButton");
		pauseButton.AddComponent<Button> ().spriteState = new SpriteState { pressedSprite = Resources.Load<Sprite> ("Sprites/Button/PauseButtonPressed") };

		GameObject optionsPanel = Add ("OptionsPanel");
		foreach (string button in new[] { "MusicButton", "EffectsButton" }) {
			GameObject go = Add (button, optionsPanel);
			go.AddComponent<Image> ();
			go.AddComponent<Button> ();
		}
		Add ("MusicText", optionsPanel).AddComponent<Text> ();
		Add ("EffectsText", optionsPanel).AddComponent<Text> ();

		// The prices are ShopManager's costs, swatter 1 first.
		int[] costs = { 0, 20, 20, 20, 20, 20, 20, 20, 20, 20, 50, 50, 50, 75, 150 };
		GameObject shopPanel = Add ("ShopPanel");
		Add ("ShopCoinsText", shopPanel).AddComponent<Text> ();
		// Fifteen panels, BuyPanel1 to BuyPanel15; for i = 13 the panel is BuyPanel14 and its
		// price reads "75 F".
		for (int i = 0; i < costs.Length; i++) {
			GameObject buyPanel = Add ("BuyPanel" + (i + 1), shopPanel);
			buyPanel.AddComponent<Image> ();
			GameObject button = Add ("Button", buyPanel);
			button.AddComponent<Image> ();
			button.AddComponent<Button> ();
			Add ("Price", button).AddComponent<Text> ().text = costs[i] + " F";
		}
	}

	static GameObject Add (string name, GameObject parent = null) {
		GameObject go = new GameObject (name);
		// Only the Transform's parent is set, so a child is active in the hierarchy only while its
		// parent is.
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}
}
