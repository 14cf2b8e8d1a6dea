/*
 * After CameraZoom or CameraZoomOut, animates the main camera's orthographic size for one second
 * at 10 units per second. Each call therefore changes the size by about 10: zooming in shrinks it
 * and zooming out grows it.
 */
using UnityEngine;

public class Manager_Camera : MonoBehaviour {

    float mTimeZoom;
    bool mIsZoom;
    float mSpeedZoom;

	// Use this for initialization
	void Start () {
        mIsZoom = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (!mIsZoom)
            return;

        mTimeZoom -= Time.deltaTime;

        if (mTimeZoom >= 0)
        {
            Camera.main.orthographicSize -= Time.deltaTime * mSpeedZoom;
        }
        else
        {
            mIsZoom = false;
        }
    }

    public void CameraZoom()
    {
        mSpeedZoom = 10;
        mTimeZoom = 1;
        mIsZoom = true;
    }

    public void CameraZoomOut()
    {
        mSpeedZoom = -10;
        mTimeZoom = 1;
        mIsZoom = true;
    }
}
