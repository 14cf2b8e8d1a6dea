using UnityEngine;

public class Cars_Pool_Manager : MonoBehaviour
{
    public static Cars_Pool_Manager sInstance;

    public float CarStartSpeed = 10f;
    public float SpawnRate = 2f;
    public Transform[] SpawnPoints;
    /// <summary>
    /// How many of SpawnPoints are open, from the first on.
    /// </summary>
    public int SpawnLevel = 2;

    GameObject[] mCarList;
    float mTime;

    void Awake()
    {
        sInstance = this;
    }

    void Start()
    {
        // The pool is the cars of the groups that the shop check leaves active.
        Manager_Shop.sInstance.CheckCarGroupAvaiable ();
        mCarList = GameObject.FindGameObjectsWithTag (Global_Tags.Cars);
        DeactiveCars ();
    }

    void Update()
    {
        if (!Game_Manager.sInstance.IsPlaying)
            return;

        mTime += Time.deltaTime;

        if (mTime >= SpawnRate) {
            mTime = 0;
            Spawn_Cars ();
        }
    }

    /// <summary>
    /// Puts the first inactive car at a random open spawn point; when all are active the request
    /// is dropped.
    /// </summary>
    public void Spawn_Cars()
    {
        Transform Point = SpawnPoints [Random.Range (0, SpawnLevel)];

        for (int i = 0; i < mCarList.Length; i++) {
            if (!mCarList [i].activeInHierarchy) {
                mCarList [i].transform.position = Point.position;
                mCarList [i].transform.eulerAngles = Point.eulerAngles;
                mCarList [i].GetComponent<Cars_Cars_Movement> ().Speed = CarStartSpeed;
                mCarList [i].SetActive (true);
                return;
            }
        }
    }

    public void IncreaseSpawnLevel()
    {
        if (SpawnLevel < SpawnPoints.Length) {
            SpawnLevel++;
        }
    }

    public void DeactiveCars()
    {
        for (int i = 0; i < mCarList.Length; i++) {
            mCarList [i].SetActive (false);
        }
    }
}
