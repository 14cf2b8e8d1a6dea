/*
 * Gives each pooled coin a random gem sound, plays it on any collision, and deactivates the coin
 * after Global_GamePlay.Auto_Remove_Coin seconds (5), which hands it back to Coins_Pool_Manager as
 * a free coin.
 */
using UnityEngine;

public class Coins_Auto : MonoBehaviour
{
    float mTime;

    AudioSource Effect;

    void Awake()
    {
        Effect = GetComponent<AudioSource> ();
    }

    void OnEnable()
    {
        // The pool reuses objects, so the timer is reset on every enable; otherwise a respawned
        // coin would vanish at once.
        mTime = 0;
        if (Manager_Sound.sInstance) {
            Effect.clip = Manager_Sound.sInstance.GetGemEffect ();
        }
    }


    void OnCollisionEnter()
    {
        Effect.Play ();
    }

    void Update()
    {
        mTime += Time.deltaTime;

        if (mTime > Global_GamePlay.Auto_Remove_Coin) {
            Debug.Log ("Auto remove coin...");
            gameObject.SetActive (false);
        }
    }
}
