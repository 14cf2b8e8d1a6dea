/*
 * Keeps a fixed pool of the objects tagged Coins, which Start collects and deactivates. When an
 * accelerating car leaves this trigger, there is a one-in-three chance that one of them is
 * reactivated above the car. Coins go back into the pool by deactivating themselves.
 */
using UnityEngine;

public class Coins_Pool_Manager : MonoBehaviour
{
    public static Coins_Pool_Manager Instance;

    public GameObject[] CoinList;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        CoinList = GameObject.FindGameObjectsWithTag (Global_Tags.Coins);
        DeactiveGems ();
    }
    /// <summary>
    /// Spawn gem in position Pos.
    /// </summary>
    /// <param name="Pos">Position.</param>
    public void Spawn(Vector3 Pos)
    {
        // Takes the first inactive coin; if every coin is active, nothing spawns.
        for (int i = 0; i < CoinList.Length; i++) {
            if (!CoinList [i].activeInHierarchy) {
                CoinList [i].transform.position = Pos;
                CoinList [i].SetActive (true);
                return;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        Cars_Cars_Movement Temp = other.GetComponent<Cars_Cars_Movement> ();

        if (!Temp)
            return;

        if (Temp.IsAcceleration == false)
            return;

        // Integer Random.Range excludes the upper bound, so key is 0, 1 or 2, and a coin spawns 8
        // units up at the car's x and z on one exit in three.
        int key = Random.Range(0,3);

        if (key == 0) {
            Spawn (new Vector3 (other.gameObject.transform.position.x, 8f, other.gameObject.transform.position.z));
        }
    }

    public void DeactiveGems()
    {

        for (int i = 0; i < CoinList.Length; i++) {
            CoinList [i].SetActive (false);
        }


    }
}
