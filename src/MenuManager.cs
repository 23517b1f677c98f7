/*
 * Runs the main menu of a Unity game. On start it seeds saved counters in PlayerPrefs, tries a
 * one-time Play Games sign-in, preloads a rewarded ad and an interstitial ad, and hides the game
 * panel. PlayButton and GameOver only raise the menufade and gamefade flags. Update then moves the
 * two panels and the swatter toward fixed targets each frame, and clears the flag once a panel
 * arrives. Both ad types load a new ad each time one closes, and coins are kept in PlayerPrefs and
 * copied from there into CoinsText.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using GooglePlayGames;
using System;
using System.Collections;

public class MenuManager : MonoBehaviour {

	public bool onGame;

	private bool menufade;
	private bool gamefade;

	private GameObject MenuPanel;
	private GameObject GamePanel;
	private GameObject lastScoreField;

	private InterstitialAd adsObject;

	/// <summary>
	/// Counts game overs since the last interstitial.
	/// </summary>
	private int gameover_c;


	void Start () {
		PlayGamesPlatform.Activate();

		if (!PlayerPrefs.HasKey ("TotalCoins")) {
			PlayerPrefs.SetInt ("TotalCoins",0);
		}
		if (!PlayerPrefs.HasKey ("TotalKilled")) {
			PlayerPrefs.SetInt ("TotalKilled",0);
		}

		if (!PlayerPrefs.HasKey ("GPSrefuse")) {
			PlayerPrefs.SetInt ("GPSrefuse",0);
		}

		// Automatic sign-in runs only while GPSrefuse is 0. It is set to 1 below right after the
		// request starts, whatever the result, so later launches skip it and rely on the
		// leaderboard and achievement buttons.
		if (PlayerPrefs.GetInt ("GPSrefuse") == 0) {
			
			if (!Social.localUser.authenticated)
				Social.localUser.Authenticate ((bool success) => {
					if (success) {
						Debug.Log ("Logged in");
					} else {
						Debug.Log ("Olmadı aga");
					}
				});
			PlayerPrefs.SetInt ("GPSrefuse",1);

		}

		RewardBasedVideoAd rbva = RewardBasedVideoAd.Instance;
		// The event handler is called directly to load the first rewarded ad. Its arguments are
		// not used.
		YeniReklamAl (null, null);
		rbva.OnAdClosed += YeniReklamAl;
		rbva.OnAdRewarded += OyuncuyuOdullendir;

		// GameObject.Find skips inactive objects, so these references must be cached before
		// SetActive(false) hides them.
		lastScoreField = GameObject.Find ("LastScoreField");
		lastScoreField.SetActive (false);

		GetNewADS (null, null);

		if (!PlayerPrefs.HasKey ("BestScore")) {
			PlayerPrefs.SetInt ("BestScore", 0);
		}
		if (!PlayerPrefs.HasKey ("Coins")) {
			PlayerPrefs.SetInt ("Coins", 0);
		}
			
		GameObject.Find ("BestScoreText").GetComponent<Text> ().text = "" + PlayerPrefs.GetInt ("BestScore");
		GameObject.Find ("CoinsText").GetComponent<Text> ().text = "" +	PlayerPrefs.GetInt ("Coins");

		MenuPanel = GameObject.Find ("MenuPanel");
		GamePanel = GameObject.Find ("GamePanel");

		// Parks the game panel at the off-screen y of 1500 that the slide-in starts from.
		GamePanel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 1500);
		GamePanel.SetActive (false);
		
	}
	
	void Update () {
		
		// CoinsText is refreshed only while an active object with that name exists.
		if (GameObject.Find("CoinsText")) 
			GameObject.Find ("CoinsText").GetComponent<Text> ().text = ""+	PlayerPrefs.GetInt ("Coins");

		if (menufade) {

			// At 60 fps the panels move 50 units a frame, so a 1500-unit slide takes about 0.5 s.
			// The swatter moves only while the slide runs, about 10 units at 20 units per second.
			float move = 3000 * Time.deltaTime;
			float rmove = 20 * Time.deltaTime;

			MenuPanel.GetComponent<RectTransform> ().anchoredPosition = Vector2.MoveTowards (MenuPanel.GetComponent<RectTransform> ().anchoredPosition, new Vector2 (0,1500), move);
			GamePanel.GetComponent<RectTransform> ().anchoredPosition = Vector2.MoveTowards (GamePanel.GetComponent<RectTransform> ().anchoredPosition, new Vector2 (0,0), move);
			GameObject.Find ("SwatterObject").transform.position = Vector3.MoveTowards (GameObject.Find ("SwatterObject").transform.position, new Vector3 (0f,-6.5f,0f), rmove);

			// The exact comparison works because MoveTowards lands exactly on its target.
			if (MenuPanel.GetComponent<RectTransform> ().anchoredPosition.y == 1500f) {
				onGame=true;
				menufade = false;
				MenuPanel.SetActive (false);
			}
		}

		if (gamefade) {
			float move = 3000 * Time.deltaTime;
			float rmove = 20 * Time.deltaTime;

			MenuPanel.GetComponent<RectTransform> ().anchoredPosition = Vector2.MoveTowards (MenuPanel.GetComponent<RectTransform> ().anchoredPosition, new Vector2 (0,0), move);
			GamePanel.GetComponent<RectTransform> ().anchoredPosition = Vector2.MoveTowards (GamePanel.GetComponent<RectTransform> ().anchoredPosition, new Vector2 (0,1500), move);
			GameObject.Find ("SwatterObject").transform.position = Vector3.MoveTowards (GameObject.Find ("SwatterObject").transform.position, new Vector3 (0f,-15f,0f), rmove);

			if (GamePanel.GetComponent<RectTransform> ().anchoredPosition.y == 1500f) {
				GamePanel.SetActive (false);
				gamefade = false;
				GameObject.Find ("Quad").GetComponent<GradientScript> ().clearColor ();
			}
		}

	}
		
	public void PlayButton(){
		// Ignores repeated taps while the slide into the game is running, and takes over from a
		// slide back to the menu that has not ended, which would otherwise cancel it out.
		if (!menufade) {
			GamePanel.SetActive (true);
			menufade = true;
			gamefade = false;

			GameObject.Find ("Quad").GetComponent<GradientScript> ().reColor ();

		}
	}

	public void LeaderboardButton(){
		// When not signed in, this tap only starts authentication and the leaderboard is not
		// shown; a later tap opens it.
		if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI ();
		} else {
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					Debug.Log ("Logged in");
				} else {
					Debug.Log ("Olmadı aga");
				}
			});

		}
	}

	public void AchievementsButton(){
		if (Social.localUser.authenticated) {
			Social.ShowAchievementsUI ();
		} else {
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					Debug.Log ("Logged in");
				} else {
					Debug.Log ("Olmadı aga");
				}
			});

		}
	}

	public void GameOver(){
		gameover_c++;
		// Starting from 0, the eighth call makes the count 8, which shows an interstitial and
		// resets the count, so every eighth game over shows one.
		if (gameover_c > 7) {
			StartCoroutine (showADS ());
			gameover_c = 0;
		}

		GameObject[] flies = GameObject.FindGameObjectsWithTag ("Fly");
		for (int i = 0; i < flies.Length; i++)
		{
			// coins is cleared before Slapped is called on each fly.
			flies[i].GetComponent<FlyScript> ().coins = false;
			flies[i].GetComponent<FlyScript> ().Slapped ();
		}

		onGame = false;
		// The menu is reactivated before gamefade is set, so the slide back toward y 0 is visible.
		MenuPanel.SetActive (true);
		lastScoreField.SetActive (true);
		lastScoreField.GetComponentInChildren<Text> ().text = "" + GameObject.Find ("GameManager").GetComponent<GameManagerScript> ().lastScore;
		gamefade = true;
		GameObject.Find ("BestScoreText").GetComponent<Text> ().text = "" + PlayerPrefs.GetInt ("BestScore");
		GameObject.Find ("CoinsText").GetComponent<Text> ().text = "" + PlayerPrefs.GetInt ("Coins");
	}

	public void VisitDaltalio(){
		Application.OpenURL ("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
	}

	public void RateUs(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME");
	}

	//Ödüllü Video

	public void SHOWREWARDED(){
		if (RewardBasedVideoAd.Instance.IsLoaded ()) {
			RewardBasedVideoAd.Instance.Show ();
		}
	}

	public void YeniReklamAl(object sender, EventArgs args) {

		RewardBasedVideoAd rbva = RewardBasedVideoAd.Instance;
		AdRequest request = new AdRequest.Builder ().Build ();
		rbva.LoadAd (request, "YOUR_REWARDED_AD_UNIT_ID");
	}

	private void OyuncuyuOdullendir(object sender, Reward odul) {
		
		Debug.Log ("Ödül türü: " + odul.Type);

		// The reward amount is cast to int, which drops any fraction: 2.5 adds 2 coins.
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + (int)odul.Amount);
		GameObject.Find ("CoinsText").GetComponent<Text> ().text = "" + PlayerPrefs.GetInt ("Coins");

		PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") + (int)odul.Amount);

		if (Social.localUser.authenticated) {
			Social.ReportScore (PlayerPrefs.GetInt ("TotalCoins"), "LEADERBOARD_ID_COINS_PLACEHOLDER", (bool success) => {
			});
		}
	}

	// Interstital

	IEnumerator showADS(){
		// Polls once per frame until the interstitial has loaded, then shows it.
		while(!adsObject.IsLoaded()){
			yield return null;
		}

		adsObject.Show();
	}

	public void GetNewADS(object sender, EventArgs args){
		// Each call destroys the previous interstitial before building a new one. Subscribing to
		// OnAdClosed makes every closed ad load its replacement.
		if (adsObject != null) {
			adsObject.Destroy ();
		}
		adsObject = new InterstitialAd ("YOUR_INTERSTITIAL_AD_UNIT_ID");
		adsObject.OnAdClosed += GetNewADS;
		AdRequest request = new AdRequest.Builder().Build();
		adsObject.LoadAd(request);
	}


}
