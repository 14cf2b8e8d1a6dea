using UnityEngine;

public class SettingCamera : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        //1. Get current screen's Aspect
        float WIDTH;
        float HEIGHT;
        WIDTH = Screen.width;
        HEIGHT = Screen.height;


        Camera camera = GetComponent<Camera>();
        // When the screen aspect differs from this by 0.01 or more, the viewport height (or, on a
        // wider screen, its width) is scaled to keep the target aspect, centred.
        float TargetAspect = 1.7786666f;

        float ScreenAspect = WIDTH / HEIGHT;

        if (Mathf.Abs(TargetAspect - ScreenAspect) < 0.01)
        {
            return;
        }

        // For example a 4:3 screen gives about 0.75, so the viewport is 0.75 high with y of 0.125.
        float ScaleGroup = ScreenAspect / TargetAspect;

        Rect Temp = camera.rect;
        Temp.width = Mathf.Min(1, 1 / ScaleGroup);
        Temp.height = Mathf.Min(1, ScaleGroup);
        Temp.x = (1 - Temp.width) / 2;
        Temp.y = (1 - Temp.height) / 2;

        camera.rect = Temp;
    }
}
