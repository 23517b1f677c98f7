/*
 * Plays the game end to end as xUnit facts. Each fact clears saved prefs with Fresh, starts a
 * scene with Launch, then steps the engine with Frames or Until while pressing buttons through
 * Program.Press and touching through Engine.Touch. The helpers build on one another: Tap touches
 * and waits out a swing, Miss taps empty sky, LandedFly watches flies until one settles, and
 * Printed captures console output so that actions which only print, such as ads, links and Play
 * Games screens, can be checked. The engine and PlayerPrefs hold static state, so steps inside a
 * fact must run in order and facts run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the game through example/'s own scenes with the stand-in's frames, touches and presses.
/// </summary>
public class GameTests {

	/// <summary>
	/// Wipes every saved pref so the next Launch acts as a first install; facts that seed prefs
	/// such as Coins or TotalKilled set them after this call.
	/// </summary>
	static void Fresh () => PlayerPrefs.DeleteAll ();

	// A launch of the app; without Fresh first, a restart that keeps the saved prefs.
	static void Launch (string scene = "GameScene") {
		// A fixed seed makes every draw from UnityEngine.Random repeat from launch to launch,
		// which the exact frame counts in the facts rely on.
		UnityEngine.Random.InitState (7);
		Scenes.Start (scene);
	}

	/// <summary>
	/// Runs exactly n frames; zero or a negative n runs none.
	/// </summary>
	static void Frames (int n) {
		while (n-- > 0) Engine.Frame ();
	}

	/// <summary>
	/// Checks done before each frame, so no frame runs if it already holds; the assert caps the
	/// wait at 3000 frames and fails the fact instead of looping forever.
	/// </summary>
	static void Until (Func<bool> done) {
		for (int i = 0; !done (); i++) {
			Assert.True (i < 3000, "waited too long");
			Engine.Frame ();
		}
	}

	/// <summary>
	/// A name missing from the scene makes GetComponent run on null and throw, so facts that expect
	/// an object to be gone call GameObject.Find directly.
	/// </summary>
	static T Get<T> (string name) => GameObject.Find (name).GetComponent<T> ();
	static string TextOf (string name) => Get<Text> (name).text;
	static MenuManager Menu => Get<MenuManager> ("MenuManager");
	static GameObject[] Flies () => GameObject.FindGameObjectsWithTag ("Fly");
	/// <summary>
	/// A fly counts as flying while its buzz plays, so a silent live fly is taken to have landed.
	/// </summary>
	static bool Flying (GameObject fly) => fly.GetComponent<AudioSource> ().isPlaying;

	static void Play () {
		// The 30 frames cover the panel slide, which ends about 30 frames after the press, so
		// onGame is already true on return.
		Program.Press ("MenuManager", "PlayButton");
		Frames (30);
	}

	// The swing ends within 20 frames.
	static void Tap (Vector3 at) {
		Engine.Touch (at.x, at.y);
		Frames (20);
	}

	// Flies keep above y -3, so this is always empty sky.
	static void Miss () => Tap (new Vector3 (0f, -4.5f, 0f));

	// A fly that has just landed stays longer than a swing takes.
	static GameObject LandedFly () {
		GameObject landed = null;
		Until (() => {
			// Snapshot the buzzing flies, step one frame, then take the first of them that is
			// alive and now silent: that fly landed in that very frame and will stay longer than a
			// swing takes.
			GameObject[] flying = Flies ().Where (Flying).ToArray ();
			Engine.Frame ();
			// The f check skips a fly destroyed during the frame, because a destroyed Unity object
			// compares as false.
			landed = flying.FirstOrDefault (f => f && f.GetComponent<FlyScript> ().alive && !Flying (f));
			return landed != null;
		});
		return landed;
	}

	static string Printed (Action act) {
		// Output and errors go into one writer and are restored in finally, so an assert failing
		// inside act does not leave later facts writing into this capture.
		TextWriter output = Console.Out, errors = Console.Error;
		StringWriter printed = new StringWriter ();
		Console.SetOut (printed);
		Console.SetError (printed);
		try {
			act ();
		}
		finally {
			Console.SetOut (output);
			Console.SetError (errors);
		}
		return printed.ToString ();
	}

	[Fact]
	public void LoadingFillsTheBarThenOpensTheTutorialOrTheGame () {
		Fresh ();
		Launch ("LoadingScene");
		// At 49 frames the bar stands at 0.5 to two decimals and the scene is unchanged; by frame
		// 109 the loader has moved on.
		Frames (49);
		Assert.Equal (0.5, Get<Image> ("LoadingBar").fillAmount, 2);
		Assert.Equal ("LoadingScene", Engine.sceneName);
		Frames (60);
		Assert.Equal ("TutorialScene", Engine.sceneName);

		// No Fresh here, so the relaunch keeps this pref and the load goes to GameScene instead of
		// the tutorial.
		PlayerPrefs.SetInt ("TutorialCompleted", 1);
		Launch ("LoadingScene");
		Frames (110);
		Assert.Equal ("GameScene", Engine.sceneName);
		Assert.NotNull (GameObject.Find ("MenuManager"));
	}

	[Fact]
	public void TheMenuStartsWithScoresSignInAndAdsReady () {
		Fresh ();
		Launch ();
		Assert.Equal ("0", TextOf ("BestScoreText"));
		Assert.Equal ("0", TextOf ("CoinsText"));
		// On a fresh install the menu signs in on its own and has a rewarded video ready, and the
		// in-game panel and last score are absent.
		Assert.True (Social.localUser.authenticated);
		Assert.True (RewardBasedVideoAd.Instance.IsLoaded ());
		Assert.Null (GameObject.Find ("GamePanel"));
		Assert.Null (GameObject.Find ("LastScoreField"));

		// The automatic sign-in runs once per install.
		Launch ();
		Assert.False (Social.localUser.authenticated);
	}

	[Fact]
	public void PlaySlidesThePanelsAndBeginsWhenTheSlideEnds () {
		Fresh ();
		Launch ();
		// Play is pressed twice 15 frames apart; exactly one "Colored" line means the second press
		// mid-slide neither restarts the slide nor recolors the quad.
		string printed = Printed (() => {
			Program.Press ("MenuManager", "PlayButton");
			Frames (15);
			Program.Press ("MenuManager", "PlayButton");
		});
		Assert.Single (printed.Split ('\n'), line => line == "Colored");
		Assert.False (Menu.onGame);
		// Midway through the slide both panels sit at y 750 and the quad's first vertex color is
		// no longer white.
		Assert.Equal (750.0, Get<RectTransform> ("MenuPanel").anchoredPosition.y, 3);
		Assert.Equal (750.0, Get<RectTransform> ("GamePanel").anchoredPosition.y, 3);
		Assert.NotEqual (Color.white, Get<MeshFilter> ("Quad").mesh.colors[0]);

		Frames (15);
		Assert.True (Menu.onGame);
		Assert.Null (GameObject.Find ("MenuPanel"));
		// Once onGame is true the swatter rests at (0, -6.5, 0); after game over it is parked at y
		// -15 instead.
		Assert.Equal (new Vector3 (0f, -6.5f, 0f), GameObject.Find ("SwatterObject").transform.position);

		// Play pressed while the menu still slides back after a round.
		Miss ();
		Miss ();
		Miss ();
		Program.Press ("MenuManager", "PlayButton");
		// Three misses end the round, and Play is pressed before the menu has finished sliding
		// back; the round must still begin with GamePanel settled at y 0.
		Until (() => Menu.onGame);
		Assert.Equal (0.0, Get<RectTransform> ("GamePanel").anchoredPosition.y, 3);
	}

	[Fact]
	public void FliesSpawnAtTheLevelsDensityFlyRestAndCountOnTheInvasionBar () {
		Fresh ();
		Launch ();
		Play ();
		// No fly appears in the first 90 frames after the press (30 in Play plus 60); by 110
		// exactly one exists.
		Frames (60);
		Assert.Empty (Flies ());
		Frames (20);
		GameObject fly = Assert.Single (Flies ());
		Assert.Equal ("1 / 5", TextOf ("InvasionText"));
		// The bar fills as flies on screen over the limit of 5: 1 / 5 gives 0.2.
		Assert.Equal (0.2f, Get<Image> ("InvasionBar").fillAmount);
		Vector3 from = fly.transform.position;
		Frames (1);
		Assert.NotEqual (from, fly.transform.position);

		// With one fly present LandedFly must return that same fly; it then holds still for 30
		// frames while a second fly arrives and the text moves to 2 / 5.
		Assert.Same (fly, LandedFly ());
		Vector3 landed = fly.transform.position;
		Frames (30);
		Assert.Equal (landed, fly.transform.position);
		Assert.Equal (2, Flies ().Length);
		Assert.Equal ("2 / 5", TextOf ("InvasionText"));
	}

	[Fact]
	public void ASwatKillsTheFlyRefillsHeartsAndACoinFlyPays () {
		Fresh ();
		Launch ();
		Play ();
		// A chance of 1000 in 1000 makes every fly spawned from here a coin fly, so the kill below
		// must pay a coin.
		Get<FlySpawner> ("FlySpawner").coinsChancePer1000 = 1000;
		// The miss sets Heart1's state to 0, so the kill can be seen to set it back to 1.
		Miss ();
		GameObject fly = LandedFly ();
		Tap (fly.transform.position);
		Assert.False (fly.GetComponent<FlyScript> ().alive);
		Assert.Equal ("1", TextOf ("ScoreText"));
		Assert.Equal (1, Get<HeartEffect> ("Heart1").state);
		// One coin raises both the spendable Coins and the running TotalCoins.
		Assert.Equal (1, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal (1, PlayerPrefs.GetInt ("TotalCoins"));

		Frames (120);
		// The bool cast is Unity's destroyed-object check: 120 frames after the kill the dead fly
		// is gone and Heart1 has refilled to 1.
		Assert.False ((bool)fly);
		Assert.Equal (1f, Get<Image> ("Heart1").fillAmount);
	}

	[Fact]
	public void MissesLaughAndPourHeartsAndThreeInARowEndTheRound () {
		Fresh ();
		Launch ();
		Play ();
		Miss ();
		Assert.True (Get<AudioSource> ("Laugh1").isPlaying);
		Assert.Equal (0, Get<HeartEffect> ("Heart1").state);
		Assert.True (Get<Image> ("Heart1").fillAmount < 1f);
		Miss ();
		// A kill starts the count again.
		Tap (LandedFly ().transform.position);
		// Two misses after the kill leave the round running and the third ends it, so the kill
		// reset the count of misses in a row.
		Miss ();
		Miss ();
		Assert.True (Menu.onGame);
		Miss ();
		Assert.False (Menu.onGame);
	}

	[Fact]
	public void TheSixthFlyOnScreenEndsTheRound () {
		Fresh ();
		Launch ();
		Play ();
		// Five flies fill the bar at 5 / 5, and one more frame shows that five alone do not end
		// the round.
		Until (() => Flies ().Length == 5);
		Frames (1);
		Assert.True (Menu.onGame);
		Assert.Equal ("5 / 5", TextOf ("InvasionText"));

		// The round ends only once a sixth fly is on screen, and the game-over sound plays.
		Until (() => !Menu.onGame);
		Assert.Equal (6, Flies ().Length);
		Assert.True (Get<AudioSource> ("GameOver").isPlaying);
	}

	[Fact]
	public void SpawningPastUntilNextRaisesTheLevelAndGameOverSetsItBack () {
		Fresh ();
		Launch ();
		Play ();
		FlySpawner spawner = Get<FlySpawner> ("FlySpawner");
		// Kills landed flies one by one until the spawner reaches level 2, then checks that
		// level's coin chance, density, speed and stay range.
		Until (() => {
			Tap (LandedFly ().transform.position);
			return spawner.level == 2;
		});
		Assert.Equal (60, spawner.coinsChancePer1000);
		Assert.Equal (1f, spawner.spawnDensity);
		Assert.Equal (0.145f, spawner.standardSpeed);
		Assert.Equal (new Vector2 (0.6f, 0.75f), spawner.standardStayRange);

		// Game over returns the spawner to level 1 with coin chance 50, density 1.2 and speed
		// 0.125.
		Miss ();
		Miss ();
		Miss ();
		Assert.Equal (1, spawner.level);
		Assert.Equal (50, spawner.coinsChancePer1000);
		Assert.Equal (1.2f, spawner.spawnDensity);
		Assert.Equal (0.125f, spawner.standardSpeed);
	}

	[Fact]
	public void GameOverSavesReportsShowsTheScoreAndClearsTheBoard () {
		Fresh ();
		// 49 earlier kills plus the one in this round make the total of 50 that the achievement
		// check below needs.
		PlayerPrefs.SetInt ("TotalKilled", 49);
		Launch ();
		Play ();
		Get<FlySpawner> ("FlySpawner").coinsChancePer1000 = 1000;
		Tap (LandedFly ().transform.position);
		// Waits for a live fly, a coin fly given the raised chance, so game over has one on the
		// board to clear.
		Until (() => Flies ().Any (f => f.GetComponent<FlyScript> ().alive));
		Miss ();
		Miss ();
		Miss ();
		// One kill gives a best score of 1, and the score reaches the leaderboard and the screen.
		Assert.Equal (50, PlayerPrefs.GetInt ("TotalKilled"));
		Assert.Equal (1, PlayerPrefs.GetInt ("BestScore"));
		Assert.Contains ("ACHIEVEMENT_ID_TOTAL_50_PLACEHOLDER", PlayGamesPlatform.Instance.achievements);
		Assert.Equal (1, PlayGamesPlatform.Instance.scores["LEADERBOARD_ID_SCORE_PLACEHOLDER"]);
		Assert.Equal ("1", TextOf ("LastScoreText"));
		Assert.Equal ("1", TextOf ("BestScoreText"));
		// The coin flies left on the board are cleared without pay.
		Assert.Equal (1, PlayerPrefs.GetInt ("Coins"));
		Assert.All (Flies (), f => Assert.False (f.GetComponent<FlyScript> ().alive));

		// 30 frames after game over the game panel is gone, the quad is white again and the
		// swatter is parked at y -15.
		Frames (30);
		Assert.Null (GameObject.Find ("GamePanel"));
		Assert.Equal (Color.white, Get<MeshFilter> ("Quad").mesh.colors[0]);
		Assert.Equal (new Vector3 (0f, -15f, 0f), GameObject.Find ("SwatterObject").transform.position);

		// Each of rounds 2 to 8 is played and lost with three misses; among them only round 8
		// prints the interstitial ad.
		for (int round = 2; round <= 8; round++) {
			string printed = Printed (() => {
				Play ();
				Miss ();
				Miss ();
				Miss ();
				Frames (30);
			});
			Assert.Equal (round == 8, printed.Contains ("Ad: interstitial"));
		}
	}

	[Fact]
	public void PauseStopsTimeAndFliesAndResumeStartsThem () {
		Fresh ();
		Launch ();
		Play ();
		Until (() => Flies ().Length == 1);
		Frames (1);
		GameObject fly = Flies ()[0];
		Transform swatter = GameObject.Find ("SwatterObject").transform;
		// The swing starts and pause is pressed three frames in; the swatter must be back at rest
		// and unrotated.
		Engine.Touch (0f, -4.5f);
		Frames (3);
		Program.Press ("GameManager", "Pause");
		Assert.Equal (0f, Time.timeScale);
		Assert.False (Menu.onGame);
		Assert.Equal ("Sprites/Button/ResumeButton", Get<Image> ("PauseButton").sprite.name);
		Assert.Equal ("Sprites/Button/ResumeButtonPressed", Get<Button> ("PauseButton").spriteState.pressedSprite.name);
		Assert.Equal (new Vector3 (0f, -6.5f, 0f), swatter.position);
		Assert.Equal (0f, swatter.rotation.eulerAngles.x);
		Vector3 at = fly.transform.position;
		// During 100 paused frames the fly does not move and no fly spawns.
		Frames (100);
		Assert.Equal (at, fly.transform.position);
		Assert.Single (Flies ());

		// Pressing Pause again resumes: time scale returns to 1, the pause sprite comes back and
		// the fly moves within 20 frames.
		Program.Press ("GameManager", "Pause");
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Menu.onGame);
		Assert.Equal ("Sprites/Button/PauseButton", Get<Image> ("PauseButton").sprite.name);
		Frames (20);
		Assert.NotEqual (at, fly.transform.position);
		// The swing that the pause ended costs no heart.
		Assert.Equal (1, Get<HeartEffect> ("Heart1").state);
	}

	[Fact]
	public void OptionsToggleMusicAndEffectsAndChangeTrackAndRestoreThem () {
		Fresh ();
		Launch ();
		Program.Press ("OptionsManager", "Options");
		Assert.Null (GameObject.Find ("MenuPanel"));
		Assert.Equal ("Music : ON", TextOf ("MusicText"));
		Assert.Equal ("Effects : ON", TextOf ("EffectsText"));
		// Each press turns its setting from ON to OFF, and the four track changes leave track 1,
		// whose clip is Theme2.
		Program.Press ("OptionsManager", "Music");
		Program.Press ("OptionsManager", "Effect");
		// 0, 1, 2, then back to 0 and on to 1.
		for (int i = 0; i < 4; i++) Program.Press ("OptionsManager", "ChangeTrack");

		// The first pass checks right after the presses, the second after a restart with Options
		// reopened; both prefs must read 0 each time.
		for (int run = 0; run < 2; run++) {
			Assert.Equal ("Music : OFF", TextOf ("MusicText"));
			Assert.Equal ("Effects : OFF", TextOf ("EffectsText"));
			Assert.Equal ("Sprites/Button/OptionsMenu/FlyoutOptionsButton-14", Get<Image> ("MusicButton").sprite.name);
			Assert.Equal ("Sprites/Button/OptionsMenu/FlyoutOptionsButton-09", Get<Button> ("EffectsButton").spriteState.pressedSprite.name);
			Assert.Equal (0f, Get<AudioSource> ("MainAudio").volume);
			Assert.Equal ("Theme2", Get<AudioSource> ("MainAudio").clip.name);
			Assert.Equal (0, PlayerPrefs.GetInt ("Music") + PlayerPrefs.GetInt ("Effect"));
			// A restart restores them.
			Launch ();
			Program.Press ("OptionsManager", "Options");
		}

		// Music back on restores MainAudio to full volume, and Home brings back the menu panel.
		Program.Press ("OptionsManager", "Music");
		Assert.Equal ("Music : ON", TextOf ("MusicText"));
		Assert.Equal (1f, Get<AudioSource> ("MainAudio").volume);
		Program.Press ("OptionsManager", "Home");
		Assert.NotNull (GameObject.Find ("MenuPanel"));
	}

	[Fact]
	public void TheShopSellsAndEquipsSwattersThatLastAfterARestart () {
		Fresh ();
		// With 60 coins, buying swatter 11 costs 50, leaves 10 and sets its speed to 120.
		PlayerPrefs.SetInt ("Coins", 60);
		Launch ();
		Program.Press ("ShopManager", "Shop");
		Assert.Equal ("60 F", TextOf ("ShopCoinsText"));
		Program.Press ("ShopManager", "SetSwatter", 11);
		Assert.Equal ("10 F", TextOf ("ShopCoinsText"));
		Assert.Equal (120f, Get<SwatterScript> ("SwatterObject").swatterSpeed);
		// Too few coins changes nothing.
		Program.Press ("ShopManager", "SetSwatter", 14);
		// The refused buy leaves Swatter14 unowned and swatter 11 still equipped.
		Assert.Equal (0, PlayerPrefs.GetInt ("Swatter14"));
		Assert.Equal (11, PlayerPrefs.GetInt ("CurrentSwatter"));
		// Owned swatters equip free.
		Program.Press ("ShopManager", "SetSwatter", 1);
		// A swatter's pref reads 1 while equipped and 2 when owned but not equipped; swapping 11
		// for 1 and back costs nothing, so Coins stays at 10.
		Assert.Equal (2, PlayerPrefs.GetInt ("Swatter11"));
		Program.Press ("ShopManager", "SetSwatter", 11);
		Assert.Equal (10, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal (2, PlayerPrefs.GetInt ("Swatter1"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Swatter11"));
		Assert.Equal ("Sprites/use", GameObject.Find ("BuyPanel1").GetComponentInChildren<Button> ().GetComponent<Image> ().sprite.name);

		// After a restart swatter 11's size, speeds, reach and sprite are restored, and the shop
		// marks it in use.
		Launch ();
		SwatterScript swatter = Get<SwatterScript> ("SwatterObject");
		Assert.Equal (new[] { 0.6f, 120f, 1.75f, 2.72f }, new[] { swatter.swatterSize, swatter.swatterSpeed, swatter.rotateSpeed, swatter.swatterCenterFar });
		Assert.Equal ("Sprites/Swatter/Swatter-11", swatter.GetComponentInChildren<SpriteRenderer> ().sprite.name);
		Program.Press ("ShopManager", "Shop");
		Assert.Equal ("Sprites/inuse", GameObject.Find ("BuyPanel11").GetComponentInChildren<Button> ().GetComponent<Image> ().sprite.name);
	}

	[Fact]
	public void ARewardedVideoPaysCoinsReportsThemAndLoadsTheNext () {
		Fresh ();
		Launch ();
		// One rewarded video pays 10 coins, reports the new total to the coins leaderboard and
		// loads the next video.
		Program.Press ("MenuManager", "SHOWREWARDED");
		Assert.Equal (10, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal (10, PlayerPrefs.GetInt ("TotalCoins"));
		Assert.Equal ("10", TextOf ("CoinsText"));
		Assert.Equal (10, PlayGamesPlatform.Instance.scores["LEADERBOARD_ID_COINS_PLACEHOLDER"]);
		Assert.True (RewardBasedVideoAd.Instance.IsLoaded ());
	}

	[Fact]
	public void LeaderboardAndAchievementsButtonsShowThemWhenSignedInAndSignInOtherwise () {
		Fresh ();
		// With GPSrefuse set, the first press of each button signs in without printing its screen;
		// the second press prints it.
		PlayerPrefs.SetInt ("GPSrefuse", 1);
		foreach (string button in new[] { "LeaderboardButton", "AchievementsButton" }) {
			string shown = button == "LeaderboardButton" ? "Play Games leaderboards" : "Play Games achievements";
			Launch ();
			Assert.DoesNotContain (shown, Printed (() => Program.Press ("MenuManager", button)));
			Assert.True (Social.localUser.authenticated);
			Assert.Contains (shown, Printed (() => Program.Press ("MenuManager", button)));
		}
	}

	[Fact]
	public void LinkButtonsOpenTheirAddresses () {
		Fresh ();
		Launch ();
		// Each of the five link buttons must print its target, checked here by a fragment of each.
		string printed = Printed (() => {
			Program.Press ("MenuManager", "RateUs");
			Program.Press ("MenuManager", "VisitDaltalio");
			foreach (string link in new[] { "Like", "Follow", "Subscribe" }) Program.Press ("OptionsManager", link);
		});
		foreach (string address in new[] { "details?id=", "dev?id=", "facebook.com", "twitter.com", "youtube.com" })
			Assert.Contains (address, printed);
	}

	[Fact]
	public void SetFlyCountCountsADropAsKillsARiseAsSpawnsAndAnEqualCountAsNeither () {
		Fresh ();
		Launch ();
		Play ();
		GameManagerScript game = Get<GameManagerScript> ("GameManager");
		Miss ();
		// From 0 flies, 4 counts as four spawns and a second 4 as nothing, so score and heart stay
		// put; the drop to 2 counts two kills, giving score 2, 2 / 5 and a refilled heart.
		game.setFlyCount (4);
		game.setFlyCount (4);
		Assert.Equal ("0", TextOf ("ScoreText"));
		Assert.Equal (0, Get<HeartEffect> ("Heart1").state);
		game.setFlyCount (2);
		Assert.Equal ("2", TextOf ("ScoreText"));
		Assert.Equal ("2 / 5", TextOf ("InvasionText"));
		Assert.Equal (1, Get<HeartEffect> ("Heart1").state);
		// 4 + 3 + 4 spawned passes level 1's 10.
		game.setFlyCount (5);
		game.setFlyCount (0);
		// After 4 + 3 spawns, 7, the level is still 1; the rise to 4 makes 11 and level 2.
		Assert.Equal (1, Get<FlySpawner> ("FlySpawner").level);
		game.setFlyCount (4);
		Assert.Equal (2, Get<FlySpawner> ("FlySpawner").level);
	}

	[Fact]
	public void TheLevelStopsAtTheLastRow () {
		Fresh ();
		Launch ();
		Play ();
		GameManagerScript game = Get<GameManagerScript> ("GameManager");
		// The first call counts a rise of 200000 spawns and the later ones are equal counts, yet
		// the level ends at 5 with density 0.7.
		game.flyCount = -200000;
		for (int i = 0; i < 8; i++) game.setFlyCount (0);
		Assert.Equal (5, Get<FlySpawner> ("FlySpawner").level);
		Assert.Equal (0.7f, Get<FlySpawner> ("FlySpawner").spawnDensity);
	}

	[Fact]
	public void AHeartsRefillWinsOverAPour () {
		Fresh ();
		Launch ();
		Play ();
		HeartEffect heart = Get<HeartEffect> ("Heart1");
		// Pour and refill start in the same frame, and 10 frames later the heart is full.
		heart.PourHeart ();
		heart.ReloadHeart ();
		Frames (10);
		Assert.Equal (1f, Get<Image> ("Heart1").fillAmount);
	}
}
