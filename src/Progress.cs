/*
 * Spins this object about its z axis at sSpeed degrees per second, hides sPanelFill every 6
 * seconds, and then restarts the count.
 */
using UnityEngine;

public class Progress : MonoBehaviour
{
    public GameObject sPanelFill;
    public float sSpeed;
    private float mCountTime=6f;

    void Update()
    {
        transform.Rotate(Vector3.forward * sSpeed * Time.deltaTime);
        mCountTime-=Time.deltaTime;
        if(mCountTime<=0)
        {
            mCountTime=6f;
            sPanelFill.SetActive(false);
        }
    }
}
