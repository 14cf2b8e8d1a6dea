// The two scenes as the Unity scenes would hold them: the objects, components and field values that
// the scripts read. Placeholder clips; nothing is drawn.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes from code when Loop loads them: each setup method creates the objects,
/// wires up the references the scripts read and sets their field values, while Loop holds back
/// Awake and OnEnable until the whole setup has returned.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Common makes one car group per name, with Id equal to its index; the menu's shop uses the
    /// first name as its pack label.
    /// </summary>
    static readonly string[] PackNames = { "Sedan", "Taxi", "Police", "Truck", "Bus", "Sport", "Racer", "Classic" };

    /// <summary>
    /// The build settings: scene 0 the top menu, scene 1 the game.
    /// </summary>
    public static void Register()
    {
        // Array order is the build index, so Load(0) runs TopMenu and Load(1) runs GamePlay;
        // loading by name looks the name up in this same array.
        Loop.Scenes = new (string, System.Action)[] { (Scene_Manager.SceneMenu, TopMenu), (Scene_Manager.SceneGame1, GamePlay) };
    }

    /// <summary>
    /// A child made under an inactive parent is inactive in the hierarchy even when active is true,
    /// because activity is checked up the parent chain.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject (name);
        if (parent)
            go.transform.SetParent (parent.transform, false);
        go.SetActive (active);
        return go;
    }

    /// <summary>
    /// Each manager or UI element gets its own new object, so the active flag applies to that whole
    /// object and not just to the component.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Go (name, parent, active).AddComponent<T> ();
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Add<Text> (name, parent);
        label.text = text;
        return label;
    }

    static void Box(GameObject go, Vector3 position, Vector3 size, bool trigger)
    {
        go.transform.position = position;
        var box = go.AddComponent<BoxCollider> ();
        box.size = size;
        box.isTrigger = trigger;
    }

    /// <summary>
    /// Gives one of Manager_Sound's clip lists exactly one clip, named after its sound.
    /// </summary>
    static AudioClip[] Clips(string name)
    {
        return new[] { new AudioClip { name = name } };
    }

    /// <summary>
    /// What both scenes hold: the camera, the settings, the managers and the car groups, each
    /// group holding that many cars (or boats).
    /// </summary>
    static Game_Manager Common(int carsEachGroup)
    {
        // Camera.main looks up the MainCamera tag, and Game_Control casts every touch through
        // Camera.main. Set 50 above the ground, its downward ray reaches a gem before a car: along
        // a ray through both, a gem top at height 9 is 41 away and a car top at height 1 is 49
        // away.
        var camera = Add<Camera> ("Camera");
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3 (0, 50, 0);
        camera.gameObject.AddComponent<SettingCamera> ();
        camera.gameObject.AddComponent<Manager_Camera> ();

        var global = Add<Global_Layers> ("Global").gameObject;
        global.AddComponent<Global_Settings> ();

        var sound = Add<Manager_Sound> ("Sound");
        sound.GlobalMixer = new AudioMixer ();
        sound.CarCrashEffect = Clips ("Crash");
        sound.CarEngine = Clips ("Engine");
        sound.GemEffects = Clips ("Gem");
        sound.BGM = Go ("Music", sound.gameObject);
        sound.MenuMusic = Go ("MenuMusic", sound.gameObject, false);
        sound.GemEffect = Go ("GemEffect", sound.gameObject, false);
        sound.ButtonEffect = Go ("ButtonEffect", sound.gameObject, false);
        sound.BuyEffect = Go ("BuyEffect", sound.gameObject, false);
        sound.CameraShoot = Go ("CameraShoot", sound.gameObject, false);

        var manager = Add<Game_Manager> ("GameManager");

        var shop = Add<Manager_Shop> ("CarShop");
        // Only the game scene makes cars; with zero, the groups and the boat holder are built
        // inactive and empty.
        bool game = carsEachGroup > 0;
        int car = 0;
        shop.CarGroupList = new GameObject[PackNames.Length];
        // The car counter runs on across groups, so with three per group the eight groups hold
        // Car0 to Car23, three each, in order.
        for (int i = 0; i < PackNames.Length; i++) {
            var pack = Add<Item_Name> ("Group" + i, shop.gameObject, game);
            pack.Id = i;
            pack.Name = PackNames [i];
            shop.CarGroupList [i] = pack.gameObject;
            for (int k = 0; k < carsEachGroup; k++)
                Car ("Car" + car++, pack.gameObject);
        }
        // The boats get their own holder under the shop, built the same way and named from Boat0
        // up.
        shop.BoatGroupList = Go ("Boats", shop.gameObject, game);
        for (int k = 0; k < carsEachGroup; k++)
            Car ("Boat" + k, shop.BoatGroupList);
        return manager;
    }

    /// <summary>
    /// Every car starts at the origin, and Cars_Pool_Manager moves it to a spawn point before
    /// activating it. The Cars tag puts it in the pool's FindGameObjectsWithTag. Its solid 3 by 2
    /// by 3 box makes car-on-car contact an OnCollisionEnter and entry into a Pool zone an
    /// OnTriggerEnter.
    /// </summary>
    static void Car(string name, GameObject group)
    {
        var car = Go (name, group);
        car.tag = Global_Tags.Cars;
        car.layer = LayerMask.NameToLayer ("Cars");
        Box (car, new Vector3 (0, 0, 0), new Vector3 (3, 2, 3), false);
        car.AddComponent<AudioSource> ();
        car.AddComponent<Cars_Cars_Movement> ();
    }

    /// <summary>
    /// Scene0-TopMenu: the menu with its gem count and four maps, the shop panel and a spinner.
    /// </summary>
    static void TopMenu()
    {
        // Zero cars per group, so the menu has the shop's groups but nothing for a car pool.
        var manager = Common (0);
        var menu = Go ("Menu");
        manager.Text_Coins = Label ("Gems", menu);

        var notEnough = Go ("NotEnough", menu, false);
        notEnough.AddComponent<DeactiveObject> ();
        var disablePress = Go ("DisablePress", menu, false);
        // Map i costs prices[i] gems, so Map0 is free and Map3 costs 600.
        int[] prices = { 0, 200, 400, 600 };
        for (int i = 0; i < prices.Length; i++) {
            var map = Add<Item_Name> ("Map" + i, menu);
            map.Id = i;
            map.Price = prices [i];
            // The four maps share one not-enough message and one press-blocking panel, but each
            // gets its own unlock panel and button.
            map.sObjNotEnough = notEnough;
            map.sPanelDisablePress = disablePress;
            map.sPanelHaveUnlock = Go ("UnlockPanel" + i, menu, false);
            map.sButtonUnlock = Add<Button> ("Unlock" + i, map.sPanelHaveUnlock).gameObject;
            // The lock animator sits on its own child object, and sImageLock is that same child.
            map.sAniLock = Add<Animator> ("Lock" + i, map.gameObject);
            map.sImageLock = map.sAniLock.gameObject;
        }

        var spinner = Add<Progress> ("Loading", menu);
        spinner.sSpeed = 180;
        spinner.sPanelFill = Go ("LoadingFill", spinner.gameObject);

        // The shop panel starts inactive; UI_Effect_Hide gets the menu as HideObj, and the shop
        // also keeps the menu as sMenuGame.
        var shop = Add<Shop_Ui_Progress> ("Shop", null, false);
        shop.gameObject.AddComponent<UI_Effect_Hide> ().HideObj = menu;
        shop.sMenuGame = menu;
        shop.ItemList = Go ("ItemList", shop.gameObject, false);
        shop.sContentTextPack = Go ("PackList", shop.ItemList);
        // The pack label's object is named after the first pack and carries an Item_Name left at
        // its default fields.
        shop.sTextPack = Label (PackNames [0], shop.sContentTextPack, PackNames [0]);
        shop.sTextPack.gameObject.AddComponent<Item_Name> ();
        shop.sTextMyGem = Label ("MyGems", shop.gameObject);
        shop.sTextPriceGem = Label ("Price", shop.gameObject);
        shop.sPanel_NotEnoughtGem = Go ("ShopNotEnough", shop.gameObject, false);
        shop.sPanel_NotEnoughtGem.AddComponent<DeactiveObject> ();
        shop.sButtonBuy = Add<Button> ("Buy", shop.gameObject, false);
        shop.sButtonHome = Go ("Home", shop.gameObject);
    }

    /// <summary>
    /// Scene1-GamePlay: two two-lane roads crossing at the origin, spawn points 60 out, Pool zones
    /// 70 out, the gem pool and the tutorial at the crossing, and the HUD and panels.
    /// </summary>
    static void GamePlay()
    {
        // Three per group gives 24 cars in the eight groups, plus 3 boats.
        var manager = Common (3);
        manager.sListMap = new GameObject[4];
        for (int i = 0; i < 4; i++)
            manager.sListMap [i] = Go ("Map" + i);

        var pool = Add<Cars_Pool_Manager> ("CarPool");
        // Each row holds x, z and the turn about y. With forward at (sin y, 0, cos y), row 0 at
        // (-60, -3) turned 90 drives +x along z = -3, and row 1 at (3, -60) turned 0 drives +z
        // along x = 3; rows 2 and 3 mirror them. At SpawnLevel's default of 2, only rows 0 and 1
        // are used.
        float[,] spawns = { { -60, -3, 90 }, { 3, -60, 0 }, { 60, 3, 270 }, { -3, 60, 180 } };
        pool.SpawnPoints = new Transform[4];
        for (int i = 0; i < 4; i++) {
            pool.SpawnPoints [i] = Go ("Spawn" + i, pool.gameObject).transform;
            pool.SpawnPoints [i].position = new Vector3 (spawns [i, 0], 0, spawns [i, 1]);
            pool.SpawnPoints [i].eulerAngles = new Vector3 (0, spawns [i, 2], 0);
        }
        // End i lies 70 out on the road that spawn i feeds: even i across the x road, odd i across
        // the z road, on the positive side for i below 2. End0 spans x 68 to 72 and z -10 to 10,
        // covering both lanes. A car from x = -60 at the start speed of 10 has its front, 1.5
        // ahead, reach 68 after 126.5 units, about 12.65 s.
        for (int i = 0; i < 4; i++) {
            var end = Go ("End" + i);
            end.tag = Global_Tags.Pool;
            bool alongX = i % 2 == 0;
            float side = i < 2 ? 70 : -70;
            Box (end, alongX ? new Vector3 (side, 0, 0) : new Vector3 (0, 0, side), alongX ? new Vector3 (4, 4, 20) : new Vector3 (20, 4, 4), true);
        }

        var gemZone = Go ("GemZone");
        // A 20 by 20 trigger over the crossing, where lanes of the two roads meet; for example,
        // cars on z = -3 and x = 3 cross near (3, -3).
        Box (gemZone, new Vector3 (0, 0, 0), new Vector3 (20, 4, 20), true);
        gemZone.AddComponent<Coins_Pool_Manager> ();
        // The five gems start stacked at (0, 8, 0); Game_Control's ray treats their solid boxes on
        // the Items layer as a gem pickup.
        for (int i = 0; i < 5; i++) {
            var gem = Go ("Gem" + i, gemZone);
            gem.tag = Global_Tags.Coins;
            gem.layer = LayerMask.NameToLayer ("Items");
            Box (gem, new Vector3 (0, 8, 0), new Vector3 (2, 2, 2), false);
            gem.AddComponent<AudioSource> ();
            gem.AddComponent<Coins_Auto> ();
        }

        var control = Add<Game_Control> ("Control");

        // The tutorial is created inactive, with a trigger box matching the gem zone. UI_Countdown
        // gets it as Tutorial, and Game_Control reads Tutorial_Game.instance's activity to decide
        // whether a swipe counts.
        var tutorial = Add<Tutorial_Game> ("Tutorial", null, false);
        Box (tutorial.gameObject, new Vector3 (0, 0, 0), new Vector3 (20, 4, 20), true);
        tutorial.sScriptGameControl = control;
        var lesson = Add<Tutorial_Animation_Script> ("TutorialUI", null, false);
        tutorial.sUi_Tutorial = lesson.gameObject;
        tutorial.sScript_Text = lesson;
        lesson.sText_Tutorial = Label ("TutorialText", lesson.gameObject);
        lesson.sAni_Text_Tutorial = lesson.sText_Tutorial.gameObject.AddComponent<Animator> ();
        lesson.sAni_Fill = Add<Animator> ("TutorialFill", lesson.gameObject);
        lesson.sText1 = "Swipe the car to rush it";
        lesson.sText2 = "Nice";
        lesson.sText3 = "Tap a car to slow it";
        lesson.sText4 = "Very good";
        lesson.sText5 = "Pick the gems, then swipe again";
        lesson.sText6 = "Ready";

        var hud = Go ("HUD");
        // Only the HUD is listed to hide at game over; the pause and game-over panels start
        // inactive.
        manager.HideObjectWhenOver = new[] { hud };
        manager.Text_Score = Label ("Score", hud);
        manager.Text_Coins = Label ("Gems", hud);
        manager.UI_Setting = Go ("PausePanel", null, false);

        // The game-over panel's labels take the run's score, gems, rushes and best score, and its
        // new-best image starts hidden.
        manager.Panel_GameOver = Go ("GameOver", null, false);
        manager.GameOver_Score = Label ("OverScore", manager.Panel_GameOver);
        manager.GameOver_Gems = Label ("OverGems", manager.Panel_GameOver);
        manager.GameOver_Rush = Label ("OverRushes", manager.Panel_GameOver);
        manager.GameOver_HighScore = Label ("OverBest", manager.Panel_GameOver);
        manager.GameOver_Image_HighScore = Go ("NewBest", manager.Panel_GameOver, false);

        // The countdown is a Text with UI_Countdown on the same object, which is given the fade
        // object and the tutorial.
        var countdown = Add<Text> ("Countdown");
        var start = countdown.gameObject.AddComponent<UI_Countdown> ();
        start.Fadein = Go ("Fade");
        start.Tutorial = tutorial.gameObject;
    }
}
