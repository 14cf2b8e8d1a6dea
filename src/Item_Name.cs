/*
 * Carries the name, id and price of a shop pack or map entry and handles its buttons. Choosing a
 * pack passes the id to Shop_Ui_Progress. Unlocking a map spends in-memory coins, refreshes the
 * coin label and records the unlock in PlayerPrefs. Choosing an unlocked map stores it as
 * Global_MapSelected, which Game_Manager reads, and then loads the gameplay scene asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Item_Name : MonoBehaviour
{

    public string Name = "Item";

    public int Id;
    public int Price;
    public GameObject sObjNotEnough;
    public GameObject sButtonUnlock;
    public GameObject sImageLock;
    public GameObject sPanelHaveUnlock;
    public Animator sAniLock;
    public GameObject sPanelDisablePress;

    AsyncOperation mSync;

    public void ChoosePack()
    {
        Shop_Ui_Progress.instance.ProgressIdPack(Id);
    }

    public void ButtonUnlockMap() {
        Debug.Log ("Id = " + Id);
		if (Game_Manager.sInstance.Coins >= Price) {
			Game_Manager.sInstance.Coins -= Price;
            Game_Manager.sInstance.UpdateText(Game_Manager.sInstance.Text_Coins, Game_Manager.sInstance.Coins);
            // The key is the map prefix plus Id; ChoseMapToPlay only tests that the key exists, so
            // any stored value counts as unlocked.
            PlayerPrefs.SetInt(Global_Settings.Global_Map+Id, 1);
            sButtonUnlock.SetActive(false);
            sAniLock.SetTrigger("Open");
		} else {
			sObjNotEnough.SetActive (true);  
		}
	}

    public void ChoseMapToPlay()
    {
        if(!PlayerPrefs.HasKey(Global_Settings.Global_Map+Id))
        {
            sPanelHaveUnlock.SetActive(true);
        }
        else
        {
            // Blocks further presses while the scene loads.
            sPanelDisablePress.SetActive(true);
            Global_Settings.Global_MapSelected = Id;
            StartCoroutine(LoadScene());
        }
    }

    private IEnumerator LoadScene()
    {
        yield return mSync = SceneManager.LoadSceneAsync(Scene_Manager.SceneGame1);
    }
}
