/*
 * Runs one round of a fly-swatting game: it counts live flies, kills, consecutive misses and flies
 * spawned, and keeps the score, invasion bar, hearts and coin text in the UI up to date.
 * setFlyCount receives each new live-fly count. A drop counts as kills and a rise counts as
 * spawns, and the running spawn total moves difficulty forward by pushing the next row of
 * levelData into the FlySpawner. MissedShot drains one heart per miss. Three misses in a row, or
 * more than InvasionLimit live flies, call GameOver, which saves lifetime totals, reports scores
 * and achievements when signed in, and resets the counters and the spawner to the first level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManagerScript : MonoBehaviour
{
    /// <summary>
    /// Live flies as last passed to setFlyCount; each new count is compared with it to tell kills
    /// from spawns.
    /// </summary>
    public int flyCount = 0;
    public int lastScore;

    /// <summary>
    /// Kills this round; shown as the score, copied to lastScore and cleared in GameOver.
    /// </summary>
    private int flykilled;

    /// <summary>
    /// Flies spawned this round, summed from increases in the count; compared with column 5 of the
    /// current levelData row to advance the level.
    /// </summary>
    private int totalFly;
    /// <summary>
    /// Misses since the last kill; MissedShot also uses it as the 1-based suffix of the Laugh and
    /// Heart objects it looks up.
    /// </summary>
    private int missed;

    /// <summary>
    /// The round ends once the live count reaches InvasionLimit + 1, so with 5 the sixth live fly
    /// ends it.
    /// </summary>
    private int InvasionLimit = 5;
    /// <summary>
    /// Number of consecutive misses that ends a round; matches the three Heart objects.
    /// </summary>
    private int HeartLimit = 3;

    private int coins;

    /// <summary>
    /// One row per level, indexed [0] speed, [1] and [2] the stay range, [3] density, [4] coin
    /// chance cast to int, [5] spawn total after which the next level starts.
    /// </summary>
    List<float[]> levelData;
    /// <summary>
    /// Index into levelData; FlySpawner.level receives levelID + 1, so the spawner sees levels 1 to
    /// 5.
    /// </summary>
    int levelID;







    private void Start()
    {
        levelID = 0;

        levelData = new List<float[]>();
        levelData.Add(new float[] { 0.125f, 0.7f, 0.8f, 1.2f, 50, 10 }); //level1 speed, stayMin, stayMax, density, coinsChance, untilNext
        levelData.Add(new float[] { 0.145f, 0.6f, 0.75f, 1f, 60, 25 });
        levelData.Add(new float[] { 0.165f, 0.5f, 0.6f, 0.9f, 70, 50 });
        levelData.Add(new float[] { 0.185f, 0.25f, 0.5f, 0.8f, 80, 100 });
        levelData.Add(new float[] { 0.2f, 0.1f, 0.25f, 0.7f, 100, 100000 });

        // The same four spawner assignments appear again in setFlyCount and GameOver, so any
        // change to the row layout must be made in all three places.
        GameObject.Find("FlySpawner").GetComponent<FlySpawner>().coinsChancePer1000 = (int)levelData[levelID][4];
        GameObject.Find("FlySpawner").GetComponent<FlySpawner>().spawnDensity = levelData[levelID][3];
        GameObject.Find("FlySpawner").GetComponent<FlySpawner>().standardStayRange = new Vector2(levelData[levelID][1], levelData[levelID][2]);
        GameObject.Find("FlySpawner").GetComponent<FlySpawner>().standardSpeed = levelData[levelID][0];




        // Creates the key at 0 on first run so the following read and later increments start from
        // a stored value.
        if (!PlayerPrefs.HasKey("Coins"))
        {
            PlayerPrefs.SetInt("Coins", 0);
        }

        coins = PlayerPrefs.GetInt("Coins");
        GameObject.Find("CoinsText").GetComponent<Text>().text = "" + coins;
    }



    /// <summary>
    /// While MenuManager reports a game in progress, coins are reread from PlayerPrefs every frame
    /// so coins saved elsewhere appear on screen; otherwise the text is left unchanged.
    /// </summary>
    private void Update()
    {
        if (GameObject.Find("MenuManager").GetComponent<MenuManager>().onGame)
        {
            coins = PlayerPrefs.GetInt("Coins");
            GameObject.Find("CoinsText").GetComponent<Text>().text = "" + coins;
        }
    }






    /// <summary>
    /// Adds amount both to Coins, the balance shown, and to TotalCoins, a lifetime sum sent to the
    /// leaderboard; for example Coins 40, TotalCoins 90 and amount 5 give 45 and 95.
    /// </summary>
    public void addCoins(int amount)
    {
        
        coins = PlayerPrefs.GetInt("Coins");
        coins = coins + amount;
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + amount);

        // Reported only for a signed-in user; the empty callback ignores the result.
        if (Social.localUser.authenticated)
            Social.ReportScore(PlayerPrefs.GetInt("TotalCoins"), "LEADERBOARD_ID_COINS_PLACEHOLDER", (bool success) =>
            {

            });

        GameObject.Find("CoinsText").GetComponent<Text>().text = "" + coins;
        PlayerPrefs.SetInt("Coins", coins);
    }




    /// <summary>
    /// For example, flyCount 3 and count 1 add 2 kills, while flyCount 3 and count 5 add 2 spawns;
    /// an equal count changes neither total but still refreshes the UI and the checks below.
    /// </summary>
    public void setFlyCount(int count)
    {
        Debug.Log(flyCount);
        Debug.Log(flykilled);
        if (count < flyCount)
        {
            flykilled = flykilled + (flyCount - count);
            GameObject.Find("ScoreImage").GetComponent<Animator>().Play("NewScore");
            // A kill clears the miss streak and refills every drained heart (state 0), so only
            // unbroken misses end a round.
            missed = 0;
            if (GameObject.Find("Heart1").GetComponent<HeartEffect>().state == 0)
            {
                GameObject.Find("Heart1").GetComponent<HeartEffect>().ReloadHeart();
            }
            if (GameObject.Find("Heart2").GetComponent<HeartEffect>().state == 0)
            {
                GameObject.Find("Heart2").GetComponent<HeartEffect>().ReloadHeart();
            }
            if (GameObject.Find("Heart3").GetComponent<HeartEffect>().state == 0)
            {
                GameObject.Find("Heart3").GetComponent<HeartEffect>().ReloadHeart();
            }
        }
        else if (flyCount < count)
        {
            totalFly = totalFly + (count - flyCount);
        }


        flyCount = count;

        GameObject.Find("ScoreText").GetComponent<Text>().text = "" + flykilled;
        // The bar is full at 5 live flies; the sixth trips the check below.
        GameObject.Find("InvasionBar").GetComponent<Image>().fillAmount = ((float)flyCount/InvasionLimit);
        GameObject.Find("InvasionText").GetComponent<Text>().text = flyCount + " / " + InvasionLimit;

        if (flyCount >= InvasionLimit+1)
        {
            GameObject.Find("GameOver").GetComponent<AudioSource>().Play();
            // Volume comes from an int preference, so it is a whole number, with 0 silent and 1
            // full.
            GameObject.Find("GameOver").GetComponent<AudioSource>().volume = PlayerPrefs.GetInt("Effect");
            GameOver();
        }


        Debug.Log(totalFly);


        // Advances at most one level per call: level 0 moves on when totalFly passes 10 (the 11th
        // spawn), level 1 at 26. The second test stops at the last row, whose threshold is 100000.
        if(totalFly > levelData[levelID][5] && levelID < levelData.Count - 1)
        {
            levelID++;
            GameObject.Find("FlySpawner").GetComponent<FlySpawner>().coinsChancePer1000 = (int)levelData[levelID][4];
            GameObject.Find("FlySpawner").GetComponent<FlySpawner>().spawnDensity = levelData[levelID][3];
            GameObject.Find("FlySpawner").GetComponent<FlySpawner>().standardStayRange = new Vector2(levelData[levelID][1], levelData[levelID][2]);
            GameObject.Find("FlySpawner").GetComponent<FlySpawner>().standardSpeed = levelData[levelID][0];

            GameObject.Find("FlySpawner").GetComponent<FlySpawner>().level = levelID + 1;
        }

    }



    /// <summary>
    /// The first miss plays Laugh1 and drains Heart1. The third drains Heart3 and ends the round,
    /// and GameOver then resets missed and refills all hearts.
    /// </summary>
    public void MissedShot()
    {
        missed++;

        GameObject.Find("Laugh" + missed).GetComponent<AudioSource>().Play();
        GameObject.Find("Laugh" + missed).GetComponent<AudioSource>().volume = PlayerPrefs.GetInt("Effect");

        GameObject.Find("Heart" + missed).GetComponent<HeartEffect>().PourHeart();

        if (missed == HeartLimit)
        {
            GameOver();
        }
    }


    /// <summary>
    /// A paused game is resumed first, and the pause button sprites are restored, so the next round
    /// starts running.
    /// </summary>
    public void GameOver()
    {

        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
            GameObject.Find("MenuManager").GetComponent<MenuManager>().onGame = true;

            var newButton = GameObject.Find("PauseButton");
            newButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Button/PauseButton");
            SpriteState PauseButtonState = new SpriteState();
            PauseButtonState.pressedSprite = Resources.Load<Sprite>("Sprites/Button/PauseButtonPressed");
            newButton.GetComponent<Button>().spriteState = PauseButtonState;
        }






        // The lifetime kill total is saved before the thresholds are checked; each unlocks at its
        // number, so 50 kills unlocks the 50 achievement.
        PlayerPrefs.SetInt("TotalKilled", PlayerPrefs.GetInt("TotalKilled") + flykilled);
        if (Social.localUser.authenticated)
        {
            // check for achievements
            if (PlayerPrefs.GetInt("TotalKilled") >= 50)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_TOTAL_50_PLACEHOLDER", 100, (bool success) =>
                {

                });
            }
            if (PlayerPrefs.GetInt("TotalKilled") >= 100)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_TOTAL_100_PLACEHOLDER", 100, (bool success) =>
                {

                });
            }
            if (PlayerPrefs.GetInt("TotalKilled") >= 200)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_TOTAL_200_PLACEHOLDER", 100, (bool success) =>
                {

                });
            }
            if (PlayerPrefs.GetInt("TotalKilled") >= 500)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_TOTAL_500_PLACEHOLDER", 100, (bool success) =>
                {

                });
            }
            if (PlayerPrefs.GetInt("TotalKilled") >= 2500)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_TOTAL_2500_PLACEHOLDER", 100, (bool success) =>
                {

                });
            }
            if (PlayerPrefs.GetInt("TotalKilled") >= 10000)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_TOTAL_10000_PLACEHOLDER", 100, (bool success) =>
                {

                });
            }





        }

        // The round score is sent on every game over, whether or not it is a new best.
        if (Social.localUser.authenticated)
            Social.ReportScore(flykilled, "LEADERBOARD_ID_SCORE_PLACEHOLDER", (bool success) =>
            {

            });

        // The strict comparison means a tie with the best score neither overwrites it nor reports
        // the best-score achievements again.
        if (PlayerPrefs.GetInt("BestScore") < flykilled)
        {
            PlayerPrefs.SetInt("BestScore", flykilled);


            if (Social.localUser.authenticated)
            {
                // check for achievements
                if (flykilled >= 10)
                {

                    Social.ReportProgress("ACHIEVEMENT_ID_BEST_10_PLACEHOLDER", 100, (bool success) =>
                    {

                    });
                }
                if (flykilled >= 25)
                {

                    Social.ReportProgress("ACHIEVEMENT_ID_BEST_25_PLACEHOLDER", 100, (bool success) =>
                    {

                    });
                }
                if (flykilled >= 50)
                {

                    Social.ReportProgress("ACHIEVEMENT_ID_BEST_50_PLACEHOLDER", 100, (bool success) =>
                    {

                    });
                }
                if (flykilled >= 100)
                {


                    Social.ReportProgress("ACHIEVEMENT_ID_BEST_100_PLACEHOLDER", 100, (bool success) =>
                    {

                    });
                }
            }
        }



        // Kept before the counters are cleared so the final score stays readable after the reset.
        lastScore = flykilled;

        // Called while the round totals are still set, before they are zeroed below.
        GameObject.Find("MenuManager").GetComponent<MenuManager>().GameOver();
        missed = 0;
        flykilled = 0;
        flyCount = 0;
        levelID = 0;
        totalFly = 0;

        GameObject.Find("SwatterObject").GetComponent<SwatterScript>().RESET();

        GameObject.Find("InvasionText").GetComponent<Text>().text = flyCount + " / " + InvasionLimit;


        // levelID is 0 again here, so the spawner returns to the first row and level 1.
        GameObject.Find("FlySpawner").GetComponent<FlySpawner>().coinsChancePer1000 = (int)levelData[levelID][4];
        GameObject.Find("FlySpawner").GetComponent<FlySpawner>().spawnDensity =     levelData[levelID][3];
        GameObject.Find("FlySpawner").GetComponent<FlySpawner>().standardStayRange = new Vector2(levelData[levelID][1], levelData[levelID][2]);
        GameObject.Find("FlySpawner").GetComponent<FlySpawner>().standardSpeed =     levelData[levelID][0];

        GameObject.Find("FlySpawner").GetComponent<FlySpawner>().level = levelID + 1;

        GameObject.Find("ScoreText").GetComponent<Text>().text = "" + flykilled;
        // flyCount is 0 at this point, so the bar empties.
        GameObject.Find("InvasionBar").GetComponent<Image>().fillAmount = flyCount / 10f;

        // All three hearts refill whatever their state, since a miss streak may have drained some.
        GameObject.Find("Heart1").GetComponent<HeartEffect>().ReloadHeart();
        GameObject.Find("Heart2").GetComponent<HeartEffect>().ReloadHeart();
        GameObject.Find("Heart3").GetComponent<HeartEffect>().ReloadHeart();
    }



    /// <summary>
    /// Toggles on timeScale: exactly 1 pauses, and any other value resumes at 1. Pausing also
    /// resets the swatter and swaps the button to resume sprites.
    /// </summary>
    public void Pause()
    {
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0;
            GameObject.Find("MenuManager").GetComponent<MenuManager>().onGame = false;
            GameObject.Find("SwatterObject").GetComponent<SwatterScript>().RESET();

            var newButton = GameObject.Find("PauseButton");
            newButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Button/ResumeButton");
            SpriteState PauseButtonState = new SpriteState();
            PauseButtonState.pressedSprite = Resources.Load<Sprite>("Sprites/Button/ResumeButtonPressed");
            newButton.GetComponent<Button>().spriteState = PauseButtonState;
        }
        else
        {
            Time.timeScale = 1;
            GameObject.Find("MenuManager").GetComponent<MenuManager>().onGame = true;

            var newButton = GameObject.Find("PauseButton");
            newButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Button/PauseButton");
            SpriteState PauseButtonState = new SpriteState();
            PauseButtonState.pressedSprite = Resources.Load<Sprite>("Sprites/Button/PauseButtonPressed");
            newButton.GetComponent<Button>().spriteState = PauseButtonState;

        }

    }


}
