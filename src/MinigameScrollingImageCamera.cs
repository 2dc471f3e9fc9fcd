using UnityEngine;

[ExecuteInEditMode]
public class MinigameScrollingImageCamera : MonoBehaviour {
	public float aspect = 1f;
	
	public Rect pixelRect = new Rect(0,Screen.height-400,400,400);

	
	
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// This is reapplied every frame, also in edit mode, so inspector changes show at once.
		camera.aspect = aspect;
		
		
		camera.pixelRect = pixelRect;
	}
}
