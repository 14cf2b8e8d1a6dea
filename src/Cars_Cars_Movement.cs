using UnityEngine;

/// <summary>
/// Drives a pooled car along its facing; a rushing car speeds up to Car_Max_Speed.
/// </summary>
public class Cars_Cars_Movement : MonoBehaviour
{
    public bool IsAcceleration;
    /// <summary>
    /// Set by Cars_Pool_Manager when the car is spawned.
    /// </summary>
    public float Speed;
    public float Acceleration = 40f;

    AudioSource Effect;

    void Awake()
    {
        Effect = GetComponent<AudioSource> ();
    }

    void OnEnable()
    {
        IsAcceleration = false;
        if (Manager_Sound.sInstance) {
            Effect.clip = Manager_Sound.sInstance.GetCarEngineEffect ();
            Effect.Play ();
        }
    }

    void Update()
    {
        if (IsAcceleration) {
            Speed += Acceleration * Time.deltaTime;

            if (Speed > Global_GamePlay.Car_Max_Speed)
                Speed = Global_GamePlay.Car_Max_Speed;
        }

        transform.position += transform.forward * Speed * Time.deltaTime;
    }

    public void Slow()
    {
        IsAcceleration = false;
        Speed /= 5;
    }

    /// <summary>
    /// A Pool zone at the end of the road scores the car and sends it back to the pool.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == Global_Tags.Pool) {
            Game_Manager.sInstance.AddScore ();
            gameObject.SetActive (false);
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.layer == Global_Layers.Cars) {
            Effect.clip = Manager_Sound.sInstance.GetCarCrashEffect ();
            Effect.Play ();
            Game_Manager.sInstance.GameOver ();
        }
    }
}
