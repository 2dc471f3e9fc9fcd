/*
 * Runs each frame, also in edit mode, fitting the camera into a square viewport that is
 * bottom-aligned, centered horizontally and at most 640 pixels wide.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MinigameCamera : MonoBehaviour
{
	
	static int _WIDTH = 640;
	static int _HEIGHT = 640;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		float hiAspectRatio = _WIDTH/_HEIGHT;
		camera.aspect = hiAspectRatio;
		
		float viewRectWidth = _WIDTH;
		
		if(viewRectWidth > Screen.width) {
			viewRectWidth = Screen.width;
		}
		
	
		float viewRectHeight = viewRectWidth/hiAspectRatio;
		
		// On a 1136-pixel-wide screen, x = (1136 - 640) / 2 = 248.
		camera.pixelRect = new Rect((Screen.width-viewRectWidth)/2, 0, viewRectWidth, viewRectHeight);
	
	}
}
