/*
 * Runs one gameplay session. Awake shows the selected map, resets the time scale and loads saved
 * settings. Play, called when the countdown ends, starts scoring, and GameOver saves, shows the
 * results and stops play. Scoring, pausing and game over all check IsPlaying, so nothing counts
 * before Play or after GameOver. Each passed car adds score and raises difficulty through
 * Cars_Pool_Manager, while coins add to both Coins and score.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms.Impl;

/// <summary>
/// Game manager.
/// </summary>
public class Game_Manager : MonoBehaviour
{

    #region GAMEPLAY

    // Score Param : START
    public int ScoreEachCar = 1;
    // Score Param : END

    // Coin Param : START
    public int ScoreEachCoin = 3;
    // Coin Param : END

    // Speed Param : START
    public int LevelUpSpeed = 10;
    public float SpeedEachLevel = 0.5f;
    // Speed Param : END

    // Rate Param : START
    public int LevelUpSpawnRate = 20;
    public float RateEachLevel = 0.1f;
    // Rate Param : END

    // Spawn Param : START
    public int LevelUpSpawnPoint = 25;
    // Spawn Param : END

    // Item Param : START
    public float ItemDropRate = 3f;
    // Item Param : END
        
    //PUBLIC PARAM
    public GameObject UI_Setting;
    public int Score;
    public int Coins;
    public int Rushs;
    public static Game_Manager sInstance = null;
    public Material SelectedCarColor;
    public GameObject[] HideObjectWhenOver;

    public Text GameOver_HighScore;
    public Text GameOver_Score;
    public Text GameOver_Gems;
    public Text GameOver_Rush;
    public GameObject GameOver_Image_HighScore;

    public int CarCount;
    #endregion

    public Text Text_Score;
    public Text Text_Coins;
    public GameObject Panel_GameOver;
    public bool IsPlaying;
    public bool IsPause;
    public GameObject[] sListMap;
    /// <summary>
    /// Static, so it survives PlayAgain's scene reload and keeps counting game overs during one app
    /// run; every third one shows an interstitial.
    /// </summary>
    private static int GameOverCount;
    private void Awake()
    {
        // Must come before GetSetting, which writes Coins through sInstance.
        sInstance = this;
        IsPlaying = false;
        ShowMap();
        // Time.timeScale is global and persists across scene loads, so a reload after GamePause
        // would otherwise start frozen.
        GameResume ();
        //Load all data
        Global_Settings.GetSetting();
        UpdateText (Text_Coins, Coins);
        UpdateText (Text_Score, Score);
    }

    /// <summary>
    /// When the app goes to the background, settings are saved in any case, but the panel opens and
    /// time freezes only mid-game.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus)
        {
            GamePause();
            Global_Settings.SaveSetting();
        }
    }

    void OnApplicationQuit()
    {
        Global_Settings.SaveSetting();
    }

    public void Play()
    {
        IsPlaying = true;
        Plugin.AdmobController.instance.hideBanner();
    }


    public void UpdateText(Text text, int value)
    {
        if (text != null) 
            text.text = value + "";
    }

    public void GamePause()
    {
        if(!IsPlaying) return;

        UI_Setting.SetActive (true);
        Time.timeScale = 0f;
        IsPause = true;
    }

    public void GameResume()
    {
        Time.timeScale = 1f;
        IsPause = false;
    }

    public void AddCoin()
    {
        if(!IsPlaying) return;
        Manager_Sound.sInstance.Effect_Gem_Colect();
        Coins++;
        Score += ScoreEachCoin;
        UpdateText (Text_Score, Score);
    }

    public void AddScore()
    {
        if(!IsPlaying) return;
        Score += ScoreEachCar;
        CarCount++;

        // Level-ups hang off CarCount. With the defaults, speed rises every 10 cars, spawn rate
        // every 20 and spawn points every 25, so car 100 triggers all three.
        if (CarCount % LevelUpSpeed == 0) {
            Debug.Log ("Level up : Speed !!");
            Cars_Pool_Manager.sInstance.CarStartSpeed += SpeedEachLevel;
        }

        if (CarCount % LevelUpSpawnRate == 0) {
            Debug.Log ("Level up : SpawnRate !!");

            // SpawnRate only drops while it is 0.4 or more; from 0.45 one step gives 0.35, and
            // after that no further steps happen.
            if (Cars_Pool_Manager.sInstance.SpawnRate >= 0.4f) {
                Cars_Pool_Manager.sInstance.SpawnRate -= RateEachLevel;
            }
        }

        if (CarCount % LevelUpSpawnPoint == 0) {
            Debug.Log ("Level up : SpawnPoint !!");

            Cars_Pool_Manager.sInstance.IncreaseSpawnLevel ();
        }

        UpdateText (Text_Score, Score);
    }

    public void PlayAgain()
    {
        // Reloads the current scene, which recreates this manager with Score and CarCount back at
        // zero.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void TopMenu()
    {
        Application.LoadLevel(Scene_Manager.SceneMenu);
    }

    public bool CheckHighScore(int Score)
    {
        // Stores the new best before returning true, so GameOver's later read of the key shows the
        // updated value.
        int highscoreOld = PlayerPrefs.GetInt ("Player High Score", 0);

        if (Score > highscoreOld) {
            PlayerPrefs.SetInt ("Player High Score", Score);
            return true;
        }
        return false;
    }

    public void ShowLeaderboard()
    {
        if (Plugin.GameServiceController.islogin) {
            Plugin.GameServiceController.instance.ShowLeaderboard ();
        } else {
            Plugin.GameServiceController.instance.LoginAndShowLeaderboard ();
        }
    }
    public void GameOver()
    {
        // This guard stops repeated calls from saving, reporting and counting a second time.
        if(!IsPlaying) return;

        Plugin.AdmobController.instance.showBanner ();

        // Calls the quit handler to save coins and volumes before the results are shown.
        OnApplicationQuit ();

        for (int i = 0; i < HideObjectWhenOver.Length; i++) {
            if (HideObjectWhenOver [i])
                HideObjectWhenOver [i].SetActive (false);
        }
        //Update Score to UI
        UpdateText (GameOver_Score, Score);
        UpdateText (GameOver_Gems, Coins);
        UpdateText (GameOver_Rush, Rushs);
        if (CheckHighScore (Score)) {
            Plugin.GameServiceController.instance.ReportScore (Score);
            GameOver_Image_HighScore.SetActive (true);
        }
        else {
            GameOver_Image_HighScore.SetActive (false);
        }

        UpdateText (GameOver_HighScore, PlayerPrefs.GetInt ("Player High Score", 0));

        Panel_GameOver.SetActive (true);
        Manager_Sound.sInstance.Game_Menu_Music ();
        IsPlaying = false;
        IsPause = true;

        GameOverCount++;
        if (GameOverCount % 3 == 0) {
            Plugin.AdmobController.instance.showInterstitial ();
        }
    }

    private void ShowMap()
    {
        // Activates only the map whose index equals Global_MapSelected, which Item_Name sets
        // before loading the scene; an index outside the array hides every map.
        for (int i = 0; i < sListMap.Length; i++) {
            if (i == Global_Settings.Global_MapSelected) {
                sListMap [i].SetActive (true);
            } else {
                sListMap [i].SetActive (false);
            }
        }
    }

}
