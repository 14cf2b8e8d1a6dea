/*
 * Holds settings and PlayerPrefs keys as statics, and loads or saves the volumes and the gem
 * count. The gem count goes through Game_Manager.sInstance, so GetSetting and SaveSetting need a
 * live Game_Manager. One instance is kept across scene loads.
 */
using UnityEngine;

public class Global_Settings : MonoBehaviour
{
    public static int Global_MapSelected;
    public static float Global_Music_Volume = 1;
    public static float Global_SFX_Volume = 1;

    public static bool SettingLoaded = false;

    public static string Global_Music_Key = "Music";
    public static string Global_SFX_Key = "SFX";


    public static string Global_Tutorial = "Tutorial";
    public static string Global_Gems = "Gems";
    public static string Global_Item = "Item";
    public static string Global_Map = "Map";


    public static string Global_GooglePlay = "http://play.google.com/store/apps/details?id=com.examplestudio.dev.trafficcontrol";
    public static string Global_AppStore = "https://itunes.apple.com/us/app/rush-hour-traffic-control/id1071361948?l=ja&ls=1&mt=8";



    public static Global_Settings Instance = null;


    void Awake()
    {
        Application.targetFrameRate = 60;

        // The first instance persists across scenes; any later copy, as in a reloaded scene,
        // destroys its whole GameObject.
        if (Instance == null) {
            DontDestroyOnLoad (gameObject);
            Instance = this;
        } else if (Instance != this) {
            Destroy (gameObject);
        }
    }

    public static bool CheckItemAvaiable(int ID)
    {
        // The key is the item prefix plus the ID, so ID 2 reads "Item2"; only the value 1 counts
        // as owned, and a missing key reads 0.
        int key = PlayerPrefs.GetInt (Global_Item + ID, 0);

        return key == 1;
    }

    public static void SaveSetting()
    {
        PlayerPrefs.SetFloat (Global_Music_Key, Global_Music_Volume);
        PlayerPrefs.SetFloat (Global_SFX_Key, Global_SFX_Volume);

        PlayerPrefs.SetInt (Global_Gems, Game_Manager.sInstance.Coins);
    }

    public static void GetSetting()
    {
        SettingLoaded = true;

        Global_Music_Volume = PlayerPrefs.GetFloat (Global_Music_Key, 1);
        Global_SFX_Volume = PlayerPrefs.GetFloat (Global_SFX_Key, 1);

        Game_Manager.sInstance.Coins = PlayerPrefs.GetInt (Global_Gems);
        // Item 0 is marked owned on every load, so the first pack is always available.
        PlayerPrefs.SetInt (Global_Item + "0", 1);
    }
}
