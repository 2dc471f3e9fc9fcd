/*
 * Each frame, also in edit mode, places the camera in a square viewport that is bottom-aligned and
 * centered horizontally.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MultiResolutionMinigameCamera : MonoBehaviour
{
	static float _DEFAULT_SCREEN_HEIGHT = 1136f;
	static float _DEFAULT_SCREEN_WIDTH = 640f;
	
	// Update is called once per frame
	void Update ()
	{
		float hiAspectRatio = _DEFAULT_SCREEN_WIDTH/_DEFAULT_SCREEN_HEIGHT;
		float currentAspectRatio = (float)Screen.width / Screen.height;
		float aspectRatioScale = hiAspectRatio / currentAspectRatio;
		float aspectSizeOfWidth = aspectRatioScale * currentAspectRatio;
		// The width works out to 640/1136 of the screen height and equals the height below; on a
		// 768x1024 screen both are about 577 and x is about 95.5.
		float viewRectWidth = aspectRatioScale * Screen.width;
		float viewRectHeight = aspectSizeOfWidth * Screen.height;

		camera.pixelRect = new Rect( (Screen.width-viewRectWidth) * .5f, 0, viewRectWidth, viewRectHeight);
	
	}
}
