using UnityEngine;

[ExecuteInEditMode]
public class MinigameMonitorCamera : MonoBehaviour {
	public float aspect = 1f;
	
	public Rect pixelRect = new Rect(0,0,512,512);

	
	
	
	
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
