/*
 * Runs a guided tutorial around a trigger collider that cars drive through. Start hides the banner
 * ad, records the tutorial as seen, shows the tutorial UI, disables Game_Control and spawns a
 * first car. Cars entering the trigger are slowed, and player input is re-enabled 1.5 seconds
 * later. Cars leaving the trigger update the swipe count, the tutorial text and the next delayed
 * spawn.
 */
using UnityEngine;

public class Tutorial_Game : MonoBehaviour {

	public static Tutorial_Game instance = null;

	public GameObject sUi_Tutorial;
	public Tutorial_Animation_Script sScript_Text;

	[HideInInspector]
	public int sCountSwip;

	[HideInInspector]
	public bool mIsSwip;

	public Game_Control sScriptGameControl;
	bool mIsPlay;
	bool mDoneTutorial;

	bool mIsStop;

	int mCountSlow;


	void Awake() {
	
		instance = this;
	}

	// Use this for initialization
	void Start () {

		Plugin.AdmobController.instance.hideBanner ();
		PlayerPrefs.SetInt (Global_Settings.Global_Tutorial, 1);

		mIsSwip = true;
		mIsPlay = false;
		mDoneTutorial = false;
		mIsStop = false;
		sCountSwip = 0;
		mCountSlow = 0;

		sUi_Tutorial.SetActive (true);

		sScriptGameControl.enabled = false;

		Cars_Pool_Manager.sInstance.Spawn_Cars ();

	}

	void OnTriggerEnter(Collider other){
	
		// Cars are slowed only while a swipe is pending and the tutorial is not done.
		if (!mIsSwip || mDoneTutorial)
			return;

		if (other.gameObject.layer == Global_Layers.Cars) {

			Invoke ("EnableGesture", 1.5f);

			other.GetComponent<Cars_Cars_Movement> ().Slow ();

			mCountSlow++;

			// From the second slowed car on, SpawnCar no longer spawns cars.
			if (mCountSlow >= 2) {

				mIsStop = true;
			}
		}
	}


	void OnTriggerExit(Collider other){

		if (mIsSwip) {

			sCountSwip++;
			mIsSwip = false;

			if (sCountSwip == 1) {
			
				sScript_Text.Text_Nice ();
			} else if(sCountSwip >= 2) {
				
				sScript_Text.Text_Ready ();
				Deactive ();
				return;
			}
		}

		// Every exit except the deactivating branch schedules a spawn.
		Invoke ("SpawnCar", 1.5f);
	}

	public void Tutorial_Close() {
	
		if (mIsSwip)
			return;

		if (sCountSwip == 1) {
		
			FindCarActive ();
			sScript_Text.Text_VeryGood ();
			GetComponent<BoxCollider> ().size = new Vector3 (110, 5, 110);
			mDoneTutorial = true;
		} 
	}

	void Deactive(){
		gameObject.SetActive (false);
	}

	public bool GetStatusSwip(){
		return mIsSwip;
	}

	void FindCarActive(){
	
		var list = GameObject.FindGameObjectsWithTag (Global_Tags.Cars);
		Debug.Log ("list = " + list.Length);
		for (int i = 0; i < list.Length; i++) {
		
			// Each coin is placed 30 units behind its car's facing direction.
			Coins_Pool_Manager.Instance.Spawn (list [i].transform.position - list [i].transform.forward.normalized * 30);
		}
	}


	void SpawnCar(){

		if (mIsStop)
			return;
		
		Cars_Pool_Manager.sInstance.Spawn_Cars ();
	}

	void EnableGesture() {
	
		sScriptGameControl.enabled = true;
	}

}
