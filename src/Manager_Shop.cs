/*
 * Shows or hides the shop's car and boat groups based on the selected map and on which items are
 * owned.
 */
using UnityEngine;

public class Manager_Shop : MonoBehaviour
{
    public static Manager_Shop sInstance;
    public GameObject[] CarGroupList;
    public GameObject BoatGroupList;

    void Awake()
    {
        sInstance = this;
    }

    public void CheckCarGroupAvaiable()
    {
        // Map 3 hides every car group and leaves the boat group as it is. Other maps hide the boat
        // group and any car group whose Item_Name Id is not owned according to
        // Global_Settings.CheckItemAvaiable.
        if (Global_Settings.Global_MapSelected == 3)
        {
            for (int i = 0; i < CarGroupList.Length; i++)
            {
                CarGroupList[i].SetActive(false);
            }
            return;
        }
        else
        {
            BoatGroupList.SetActive(false);
            for (int i = 0; i < CarGroupList.Length; i++)
            {
                int key = CarGroupList[i].GetComponent<Item_Name>().Id;

                if (!Global_Settings.CheckItemAvaiable(key))
                {
                    Debug.Log("Item : " + key + " not avaiable yet.");
                    CarGroupList[i].SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Hides every group; Shop_Ui_Progress.PlayAgain calls it before returning to the menu.
    /// </summary>
    public void HideCarGroup()
    {
        BoatGroupList.SetActive(false);
        for (int i = 0; i < CarGroupList.Length; i++)
        {
            CarGroupList[i].SetActive(false);
        }
    }
}
