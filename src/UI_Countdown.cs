/*
 * Each time it is enabled, sets the camera size to 26 and shrinks it by one unit per second for 2
 * s. It then starts the countdown, or shows the tutorial until the tutorial key is stored.
 * StartGame shows Ready, shows Go and calls Game_Manager.Play at 1 s, and hides the fade-in at 2
 * s.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Countdown : MonoBehaviour {

    public static UI_Countdown sInstance;

    public GameObject Fadein;
    public GameObject Tutorial;
    Text text;
    float CameraZoomTime = 2f;

    void Awake()
    {
        sInstance = this;
        GetComponent<Text>().text = "";
    }

    void OnEnable()
    {

        Camera.main.orthographicSize = 26;
        CameraZoomTime = 2f;
        if (PlayerPrefs.HasKey(Global_Settings.Global_Tutorial))
        {
            StartGame();
        }
        else
        {
            Tutorial.SetActive(true);
        }
    }

    public void StartGame()
    {
        GetComponent<Text>().text = "Ready";
        Invoke ("Countdown", 1);
        Invoke("Play", 2);
    }

    void Play()
    {
        Fadein.SetActive(false);
    }

    void Update()
    {
        CameraZoomTime -= Time.deltaTime;
        if (CameraZoomTime >= 0)
        {
            Camera.main.orthographicSize -= Time.deltaTime;
        }
    }

    void Countdown()
    {
        GetComponent<Text>().text = "Go !";
        Game_Manager.sInstance.Play();
    }
}
