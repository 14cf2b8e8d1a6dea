/*
 * Hides HideObj each time this object is enabled.
 */
using UnityEngine;

public class UI_Effect_Hide : MonoBehaviour {
    public GameObject HideObj;

    void OnEnable()
    {
        HideObj.SetActive(false);
    }
}
