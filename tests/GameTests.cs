/*
 * Drives the game end to end through static test doubles: each test resets the engine state, opens
 * the top menu or the game scene through Loop, and acts the way a player would. Buttons and
 * animation events arrive as SendMessage calls followed by one frame, and touches as a press and
 * release in screen pixels. Results are read back from named objects' Text, PlayerPrefs, the mixer
 * and the singletons. The helpers chain Play → Game → Menu, so each level adds one step to the one
 * below.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each feature of the game through the scenes as start/Scenes.cs sets them up and Loop runs them,
/// then the rules the features rest on.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Every test starts from registered scenes, empty PlayerPrefs and seed 1 for
    /// UnityEngine.Random, so any random choice in the game repeats from run to run.
    /// </summary>
    public GameTests()
    {
        Scenes.Register ();
        PlayerPrefs.DeleteAll ();
        Random.InitState (1);
    }

    static Game_Manager Manager => Game_Manager.sInstance;

    static GameObject Find(string name) => Loop.Find (name);

    static string TextOf(string name) => Find (name).GetComponent<Text> ().text;

    static float Mixer(string name)
    {
        // GetFloat's return value is ignored, so a parameter the mixer lacks reads as 0.
        Manager_Sound.sInstance.GlobalMixer.GetFloat (name, out float value);
        return value;
    }

    // What a button, slider or animation event does.
    static void Send(string name, string method, object value = null)
    {
        // The frame afterwards lets changes made by the handler, such as activations, take effect
        // before the test asserts.
        Find (name).SendMessage (method, value);
        Loop.Frame ();
    }

    // A press on the object and a release that many pixels away.
    static void Touch(string name, float move)
    {
        // The object's world position becomes a screen point, so the touch lands on it whatever
        // the camera size. A move of 0 is a tap and 200 is a swipe.
        Vector3 point = Camera.main.WorldToScreenPoint (Find (name).transform.position);
        Loop.Touch (point, point + new Vector3 (move, 0, 0));
    }

    static void Menu()
    {
        Loop.Load (0);
        Loop.Frame ();
    }

    // Chooses the map, unlocked, in the top menu and loads the game scene.
    static void Game(int map = 0, bool tutorialDone = true)
    {
        // Setting the key unlocks the map without spending gems. Without the Tutorial key, the
        // game scene starts the tutorial.
        PlayerPrefs.SetInt ("Map" + map, 1);
        if (tutorialDone)
            PlayerPrefs.SetInt ("Tutorial", 1);
        Menu ();
        Send ("Map" + map, "ChoseMapToPlay");
    }

    // Through the countdown to the first car spawned.
    static void Play(int map = 0)
    {
        Game (map);
        // The countdown says Go at about 1.1 s, and the first car is there by 3.1 s.
        Loop.Run (3.1f);
    }

    [Fact]
    public void TopMenuStartLoadsGemsAndVolumesAndTheSpinnerHidesItsFill()
    {
        PlayerPrefs.SetInt ("Gems", 7);
        PlayerPrefs.SetFloat ("Music", 0.5f);
        Menu ();
        Assert.Equal ("7", TextOf ("Gems"));
        // Music 0.5 is expected at -40 dB. SFX has no saved value and is expected at 0 dB.
        Assert.Equal (-40, Mixer ("Music Volume"));
        Assert.Equal (0, Mixer ("SFX Volume"));
        // Six seconds is long enough for the loading spinner to finish and hide its fill.
        Loop.Run (6);
        Assert.False (Find ("LoadingFill").activeSelf);
    }

    [Fact]
    public void UnlockingAMapPaysItsPriceOrShowsNotEnough()
    {
        PlayerPrefs.SetInt ("Gems", 250);
        Menu ();
        // Map1 costs 200 here: 250 gems leave 50.
        Send ("Map1", "ButtonUnlockMap");
        Assert.Equal ("50", TextOf ("Gems"));
        Assert.True (PlayerPrefs.HasKey ("Map1"));
        Assert.False (Find ("Unlock1").activeSelf);
        // Map2 costs more than the 50 left, so nothing is paid and the map stays locked.
        Send ("Map2", "ButtonUnlockMap");
        Assert.True (Find ("NotEnough").activeSelf);
        Assert.False (PlayerPrefs.HasKey ("Map2"));
        Assert.Equal (50, Manager.Coins);
        Send ("NotEnough", "Deactive");
        Assert.False (Find ("NotEnough").activeSelf);
    }

    [Fact]
    public void ALockedMapShowsItsPanelAndAnUnlockedOneLoadsTheGameWithThatMapOnly()
    {
        Menu ();
        Send ("Map2", "ChoseMapToPlay");
        Assert.True (Find ("UnlockPanel2").activeSelf);
        Assert.Equal (0, Application.loadedLevel);
        Game (2);
        Assert.Equal (1, Application.loadedLevel);
        Assert.Equal (new[] { false, false, true, false }, Manager.sListMap.Select (m => m.activeSelf));
    }

    [Fact]
    public void ShopListsThePacksAndBuysOneWithEnoughGemsOnly()
    {
        PlayerPrefs.SetInt ("Gems", 600);
        Menu ();
        // Activating the shop alone hides the menu after about a second and fills PackList.
        Find ("Shop").SetActive (true);
        Loop.Run (1.1f);
        Assert.False (Find ("Menu").activeSelf);
        var packs = Loop.Objects.Where (g => g && g.transform.parent == Find ("PackList").transform).Select (g => g.GetComponent<Item_Name> ());
        Assert.Equal (new[] { "Sedan", "Taxi", "Police", "Truck", "Bus", "Sport", "Racer", "Classic" }, packs.Select (p => p.GetComponent<Text> ().text));
        // The pack's position in this list is its item index: Taxi is Item1/Group1 and Classic is
        // Item7/Group7.
        Assert.Equal (new[] { 0, 500, 500, 500, 500, 500, 1000, 1000 }, packs.Select (p => p.Price));

        Send ("Taxi", "ChoosePack");
        Assert.True (Find ("Group1").activeSelf && Find ("Buy").activeSelf);
        Assert.Equal ("500", TextOf ("Price"));
        // 600 − 500 leaves 100 gems, which is too few for Classic at 1000 below.
        Send ("Shop", "ButtonBuyPack");
        Assert.Equal (100, PlayerPrefs.GetInt ("Gems"));
        Assert.Equal (1, PlayerPrefs.GetInt ("Item1"));
        Assert.False (Find ("Buy").activeSelf);
        Assert.True (Find ("BuyEffect").activeSelf);

        Send ("Classic", "ChoosePack");
        Send ("Shop", "ButtonBuyPack");
        Assert.True (Find ("ShopNotEnough").activeSelf);
        Assert.False (PlayerPrefs.HasKey ("Item7"));

        Send ("Shop", "PlayAgain");
        Assert.False (Find ("Group7").activeSelf);
        Assert.True (Find ("Menu").activeSelf);
        Send ("Shop", "Deactive");
        Assert.False (Find ("Shop").activeSelf);
        Assert.True (Plugin.AdmobController.instance.BannerShown);
    }

    [Fact]
    public void AVolumeGoesToTheMixerInDecibelsIsSavedAndTheGameAppliesItAgain()
    {
        Menu ();
        Send ("Sound", "ConfigMusic", 0.25f);
        // Music 0.25 is expected at -60 dB. After Quit, the saved value must come back when the
        // game scene loads.
        Assert.Equal (-60, Mixer ("Music Volume"));
        Loop.Quit ();
        Play ();
        Assert.Equal (-60, Mixer ("Music Volume"));
    }

    [Fact]
    public void TheLeaderboardSignsInFirst()
    {
        // Clearing the login flag shows that ShowLeaderboard signs in before it opens anything.
        Plugin.GameServiceController.islogin = false;
        Menu ();
        Send ("GameManager", "ShowLeaderboard");
        Assert.True (Plugin.GameServiceController.islogin);
    }

    [Fact]
    public void AFirstRunPassesTheTutorialInOrderAndLaterRunsSkipIt()
    {
        Game (0, false);
        // With the tutorial on, the first car needs about 7.5 s to reach the point where the first
        // prompt is shown.
        Loop.Run (7.5f);
        Assert.Equal ("Swipe the car to rush it", TextOf ("TutorialText"));
        // A tap before the first swipe only slows the car.
        Touch ("Car0", 0);
        Loop.Run (4);
        Assert.Equal ("Swipe the car to rush it", TextOf ("TutorialText"));
        Touch ("Car0", 200);
        Loop.Run (4);
        Assert.Equal ("Tap a car to slow it", TextOf ("TutorialText"));
        // While it waits for a tap, a swipe does nothing.
        Touch ("Car0", 200);
        // The swipe is ignored while a tap is awaited, so the car does not accelerate.
        Assert.False (Find ("Car0").GetComponent<Cars_Cars_Movement> ().IsAcceleration);
        Touch ("Car0", 0);
        Loop.Run (3);
        Assert.Equal ("Pick the gems, then swipe again", TextOf ("TutorialText"));
        Assert.True (Find ("Gem0").activeSelf);
        Touch ("Car0", 200);
        Loop.Run (8);
        Assert.False (Find ("Tutorial").activeSelf);
        Assert.Equal ("Go !", TextOf ("Countdown"));
        Assert.True (Manager.IsPlaying);

        // Replaying in the same session keeps the tutorial hidden and restarts at Ready, so the
        // finished tutorial persists.
        Send ("GameManager", "PlayAgain");
        Assert.False (Find ("Tutorial").activeSelf);
        Assert.Equal ("Ready", TextOf ("Countdown"));
    }

    [Fact]
    public void TheCountdownShowsReadyThenGoStartsPlayHidesTheFadeAndZoomsIn()
    {
        Game ();
        Assert.Equal ("Ready", TextOf ("Countdown"));
        Loop.Run (1.1f);
        Assert.Equal ("Go !", TextOf ("Countdown"));
        Assert.True (Manager.IsPlaying);
        // The banner hides once play starts and is expected back on game over and after the shop
        // closes.
        Assert.False (Plugin.AdmobController.instance.BannerShown);
        Loop.Run (1);
        Assert.False (Find ("Fade").activeSelf);
        // After Go, the camera settles near orthographic size 24.
        Assert.InRange (Camera.main.orthographicSize, 23.9f, 24.1f);
    }

    [Fact]
    public void CarsComeInWhilePlayingAndScoreAtTheEndOfTheirRoad()
    {
        Play ();
        Assert.True (Find ("Car0").activeSelf);
        // Thirteen seconds lets Car0 travel its whole road: it is pooled away and counted once.
        Loop.Run (13);
        Assert.False (Find ("Car0").activeSelf);
        Assert.Equal (1, Manager.CarCount);
        Assert.Equal ("1", TextOf ("Score"));
    }

    [Fact]
    public void ASwipeRushesACarAndATapSlowsIt()
    {
        Play ();
        var car = Find ("Car0").GetComponent<Cars_Cars_Movement> ();
        Touch ("Car0", 0);
        // A tap brings the car to speed 2, checked to 3 decimals. A swipe then accelerates it to
        // about 42 within a second and counts one rush.
        Assert.Equal (2, car.Speed, 3);
        Touch ("Car0", 200);
        Assert.True (car.IsAcceleration);
        Assert.Equal (1, Manager.Rushs);
        Loop.Run (1);
        Assert.InRange (car.Speed, 41, 43);
    }

    [Fact]
    public void ARushingCarDropsAGemThatATapCollectsAndAnUntouchedGemHides()
    {
        Play ();
        // Swipes the newest car every 2 s, for at most 10 tries, until a gem appears. With seed 1
        // the result is repeatable.
        for (int i = 0; i < 10 && GameObject.FindGameObjectsWithTag (Global_Tags.Coins).Length == 0; i++) {
            Touch (GameObject.FindGameObjectsWithTag (Global_Tags.Cars).Last ().name, 200);
            Loop.Run (2);
        }
        var gem = GameObject.FindGameObjectsWithTag (Global_Tags.Coins) [0];
        Assert.Equal (8, gem.transform.position.y);
        int score = Manager.Score;
        Touch (gem.name, 0);
        Assert.Equal (1, Manager.Coins);
        // A collected gem gives 1 coin and 3 points.
        Assert.Equal (score + 3, Manager.Score);
        Assert.False (gem.activeSelf);

        // A gem spawned directly with no tap must be gone after about 5 s.
        Coins_Pool_Manager.Instance.Spawn (new Vector3 (0, 8, 0));
        Loop.Run (5.1f);
        Assert.Empty (GameObject.FindGameObjectsWithTag (Global_Tags.Coins));
    }

    [Fact]
    public void TwoCarsThatTouchEndTheRoundAndSaveTheGems()
    {
        Play ();
        Manager.Coins = 4;
        Loop.Run (2);
        // Placing Car1 on Car0 makes the two touch by the next frame, which ends the round.
        Find ("Car1").transform.position = Find ("Car0").transform.position;
        Loop.Frame ();
        Assert.False (Manager.IsPlaying);
        Assert.True (Find ("GameOver").activeSelf);
        Assert.False (Find ("HUD").activeSelf);
        Assert.Equal ("4", TextOf ("OverGems"));
        // The 4 gems set on the manager are written to PlayerPrefs on game over.
        Assert.Equal (4, PlayerPrefs.GetInt ("Gems"));
        Assert.True (Find ("MenuMusic").activeSelf);
        Assert.True (Plugin.AdmobController.instance.BannerShown);
    }

    [Fact]
    public void PauseFreezesTheClockOnlyWhilePlayingAndTheAppPauseSavesTheGems()
    {
        Game ();
        // Before Go the game is not playing, so pausing shows no panel.
        Send ("GameManager", "GamePause");
        Assert.False (Find ("PausePanel").activeSelf);
        Loop.Run (1.1f);
        Manager.Coins = 6;
        // The app pause, sent once playing has begun, pauses the game and saves the current 6
        // coins as gems.
        Send ("GameManager", "OnApplicationPause", true);
        Assert.True (Find ("PausePanel").activeSelf);
        Assert.Equal (0, Time.timeScale);
        Assert.Equal (6, PlayerPrefs.GetInt ("Gems"));
        Send ("GameManager", "GameResume");
        Assert.Equal (1, Time.timeScale);
    }

    [Fact]
    public void PlayAgainReloadsTheGameAndTopMenuGoesBack()
    {
        Play ();
        Send ("GameManager", "PlayAgain");
        Assert.Equal (1, Application.loadedLevel);
        // The reloaded scene starts in the countdown, not in play.
        Assert.False (Manager.IsPlaying);
        Send ("GameManager", "TopMenu");
        Assert.Equal (0, Application.loadedLevel);
    }

    [Fact]
    public void TheCameraZoomsInAndOut()
    {
        Play ();
        Send ("Camera", "CameraZoom");
        Loop.Run (1.1f);
        // Zooming in settles between 13.5 and 14.1, and zooming out returns near 24.
        Assert.InRange (Camera.main.orthographicSize, 13.5f, 14.1f);
        Send ("Camera", "CameraZoomOut");
        Loop.Run (1.1f);
        Assert.InRange (Camera.main.orthographicSize, 23.5f, 24.5f);
    }

    [Fact]
    public void EveryTenCarsRaiseTheSpeedEveryTwentyShortenTheSpawnTimeEveryTwentyFiveOpenAPoint()
    {
        Play ();
        var pool = Cars_Pool_Manager.sInstance;
        // From 99, AddScore reaches 100, which is a multiple of 10, 20 and 25. Speed, spawn rate
        // and spawn level all step once: 10.5, 1.9 and level 3.
        Manager.CarCount = 99;
        Manager.AddScore ();
        Assert.Equal (10.5f, pool.CarStartSpeed);
        Assert.Equal (1.9f, pool.SpawnRate, 3);
        Assert.Equal (3, pool.SpawnLevel);
        // At 101 no step applies, so the speed stays 10.5.
        Manager.AddScore ();
        Assert.Equal (10.5f, pool.CarStartSpeed);

        // At 200 the rate and level are unchanged from 0.35 and 4, so both are already at their
        // limits.
        pool.SpawnRate = 0.35f;
        pool.SpawnLevel = 4;
        Manager.CarCount = 199;
        Manager.AddScore ();
        Assert.Equal (0.35f, pool.SpawnRate);
        Assert.Equal (4, pool.SpawnLevel);
    }

    [Fact]
    public void ANewBestIsStoredReportedAndMarkedALowerOneIsNotAndEveryThirdGameOverShowsAnAd()
    {
        // The count is read first because the ad double keeps counting across tests.
        int ads = Plugin.AdmobController.instance.Interstitials;
        Play ();
        Manager.Score = 5;
        Manager.GameOver ();
        Assert.Equal (5, Plugin.GameServiceController.instance.ReportedScore);
        Assert.True (Find ("NewBest").activeSelf);
        // Two more rounds scoring 2 make three game overs in total, which shows exactly one
        // interstitial. Each round waits 1.1 s for Go before ending.
        for (int i = 0; i < 2; i++) {
            Send ("GameManager", "PlayAgain");
            Loop.Run (1.1f);
            Manager.Score = 2;
            Manager.GameOver ();
        }
        Assert.Equal ("5", TextOf ("OverBest"));
        // The lower scores neither replace nor report over the stored best of 5.
        Assert.Equal (5, PlayerPrefs.GetInt ("Player High Score"));
        Assert.Equal (5, Plugin.GameServiceController.instance.ReportedScore);
        Assert.False (Find ("NewBest").activeSelf);
        Assert.Equal (ads + 1, Plugin.AdmobController.instance.Interstitials);
    }

    [Fact]
    public void ThePoolHoldsTheOwnedPacksOnlyAndBoatsOnMapThree()
    {
        // Owning Item2 enables Group2. Group1, never bought, stays off, and boats appear only on
        // map 3, where no car group is active.
        PlayerPrefs.SetInt ("Item2", 1);
        Play ();
        Assert.True (Find ("Group2").activeSelf);
        Assert.False (Find ("Group1").activeSelf || Find ("Boats").activeSelf);
        Play (3);
        Assert.DoesNotContain (Manager_Shop.sInstance.CarGroupList, g => g.activeSelf);
        Assert.True (Find ("Boat0").activeSelf);
    }

    [Fact]
    public void AFourByThreeOrWideScreenGetsABoxedViewportAndTheTargetAspectIsLeftAlone()
    {
        // At 2340×1080 (2.167) against a target near 1334/750 (1.779), width is 1.779/2.167 ≈
        // 0.821, centred at x = (1 − 0.821)/2 ≈ 0.0895.
        Screen.width = 2340;
        Screen.height = 1080;
        Menu ();
        Rect wide = Camera.main.rect;
        // At 1024×768 (1.333), height is 1.333/1.779 ≈ 0.75, centred at y = (1 − 0.75)/2 = 0.125.
        Screen.width = 1024;
        Screen.height = 768;
        Menu ();
        Rect rect = Camera.main.rect;
        // Restoring the target size before the asserts keeps later tests on the full viewport if
        // an assert fails, and the last load checks that no box is used.
        Screen.width = 1334;
        Screen.height = 750;
        Assert.Equal (0.75f, rect.height, 0.001f);
        Assert.Equal (0.125f, rect.y, 0.001f);
        Assert.Equal ((1, 0), (wide.height, wide.y));
        Assert.Equal (0.821f, wide.width, 0.001f);
        Assert.Equal (0.0895f, wide.x, 0.001f);
        Menu ();
        Assert.Equal (1, Camera.main.rect.height);
    }
}
