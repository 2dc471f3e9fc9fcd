/*
 * Marks a camera for ScreenshotManager to include when capturing screenshots.
 */
using UnityEngine;

public class ScreenshotCamera : MonoBehaviour {
	void Start () {
	
	}
}
