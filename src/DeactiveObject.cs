/*
 * Disables its own game object when its Deactive method runs.
 */
using UnityEngine;

public class DeactiveObject : MonoBehaviour {

	void Deactive(){
		gameObject.SetActive (false);
	}
}
