using UnityEngine;

/// <summary>
/// Reads the touch: a press on a gem collects it and a press on a car picks it; the release swipes
/// the picked car (it rushes) or taps it (it slows).
/// </summary>
public class Game_Control : MonoBehaviour
{
    /// <summary>
    /// Pixels between press and release from which a release is a swipe rather than a tap.
    /// </summary>
    public float SwipeDistance = 50f;

    Cars_Cars_Movement mCar;
    Vector3 mPressPosition;

    void Update()
    {
        if (Input.GetMouseButtonDown (0)) {
            mCar = null;
            mPressPosition = Input.mousePosition;
            RaycastHit Hit;

            if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out Hit)) {
                if (Hit.collider.gameObject.layer == Global_Layers.Items) {
                    Game_Manager.sInstance.AddCoin ();
                    Hit.collider.gameObject.SetActive (false);
                } else {
                    mCar = Hit.collider.GetComponent<Cars_Cars_Movement> ();
                }
            }
        }

        if (Input.GetMouseButtonUp (0) && mCar) {
            bool Tutorial = Tutorial_Game.instance && Tutorial_Game.instance.gameObject.activeInHierarchy;

            if ((Input.mousePosition - mPressPosition).magnitude >= SwipeDistance) {
                // While the tutorial waits for a tap, a swipe does nothing.
                if (!Tutorial || Tutorial_Game.instance.GetStatusSwip ()) {
                    mCar.IsAcceleration = true;
                    Game_Manager.sInstance.Rushs++;
                }
            } else {
                mCar.Slow ();
                if (Tutorial)
                    Tutorial_Game.instance.Tutorial_Close ();
            }
            mCar = null;
        }
    }
}
