// Stand-in for the camera image effects (Standard Assets style): they keep the values set; nothing is drawn.
using UnityEngine;

public class PostEffectsBase : MonoBehaviour
{
}

public class Blur : PostEffectsBase
{
	public float blurSize;
}

public class ScreenOverlay : PostEffectsBase
{
	public float intensity = 1;
	public Texture2D texture;
}
