/*
 * Central audio access. One-shot effects are separate GameObjects restarted by toggling them,
 * random clips are picked for crashes, engines and gems, and both volume settings go to an
 * AudioMixer and are mirrored in Global_Settings.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Manager_Sound : MonoBehaviour
{

    public static Manager_Sound sInstance;
    public AudioMixer GlobalMixer;

    public AudioClip[] CarCrashEffect;
    public AudioClip[] CarEngine;
    public GameObject BGM;
    public GameObject GemEffect;
    public GameObject ButtonEffect;
    public GameObject BuyEffect;
    public GameObject CameraShoot;
    public GameObject MenuMusic;


    public AudioClip[] GemEffects;

    void Awake()
    {
        sInstance = this;
    }

    void Start()
    {
        // Applies the volumes that Global_Settings.GetSetting loaded during Game_Manager's Awake,
        // which runs before any Start.
        ConfigMusic (Global_Settings.Global_Music_Volume);
        ConfigSFX (Global_Settings.Global_SFX_Volume);
    }


    public void Game_Menu_Music()
    {
        BGM.SetActive (false);
        MenuMusic.SetActive (true);
    }

    public void Effect_Gem_Colect()
    {

        // Turning the object off first makes each call a fresh activation, even when the object is
        // already active.
        GemEffect.SetActive (false);
        GemEffect.SetActive (true);

    }

    public void Effect_Button_Push()
    {
        ButtonEffect.SetActive (false);
        ButtonEffect.SetActive (true);

    }

    public void Effect_Buy_Item()
    {
        BuyEffect.SetActive (false);
        BuyEffect.SetActive (true);

    }

    public void Effect_Camera_Shoot()
    {
        CameraShoot.SetActive (false);
        CameraShoot.SetActive (true);
    }

    public AudioClip GetCarCrashEffect()
    {
        // Integer Random.Range excludes the upper bound, so any index of the array can be
        // returned.
        int key=Random.Range (0, CarCrashEffect.Length);
        return CarCrashEffect [key];
    }

    public AudioClip GetCarEngineEffect()
    {
        int key=Random.Range (0, CarEngine.Length);
        return CarEngine [key];
    }

    public AudioClip GetGemEffect()
    {
        int key=Random.Range(0,GemEffects.Length);
        return GemEffects [key];
    }

    public void ConfigMusic(float value)
    {
        Global_Settings.Global_Music_Volume = value;
        // Maps the 0..1 value linearly to -80..0 dB on the mixer's exposed parameter; for example,
        // 0.5 gives -40.
        value = -80f + value * 80f;
        GlobalMixer.SetFloat ("Music Volume", value);
    }

    public void ConfigSFX(float value)
    {
        Global_Settings.Global_SFX_Volume = value;
        value = -80f + value * 80f;
        GlobalMixer.SetFloat ("SFX Volume", value);
    }
}
