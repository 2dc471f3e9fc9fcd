/*
 * Scrolls the main texture of a render-texture quad vertically, inside an overlay placed on the
 * effect layer.
 */
using UnityEngine;

public class ScrollingImageEffect : VisualEffect {
	private GameObject 	_scrollingImageOverlay;
	private GameObject	_renderTextureQuad;
	
	private float 		offset = 0.0f;
	
	public override void StartEffect() {
		_scrollingImageOverlay = Singleton<ResourceManager>.Instance.InstantiateByName(ResourceNames.SCROLLING_IMAGE_OVERLAY, _effectLayer.transform.position, _effectLayer);
		_scrollingImageOverlay.transform.localPosition = new Vector3();
		
		_renderTextureQuad = WBTools.FindChildByName(_scrollingImageOverlay, "RenderTextureQuad");
	}
	
	private void Update() {
		offset += 0.01f;
		// Advances 0.01 per frame and wraps at 1, so one cycle takes 100 frames whatever the frame
		// rate.
		offset %= 1.0f;
		
		// Skips frames until StartEffect has found the quad.
		if (_renderTextureQuad != null) {
			_renderTextureQuad.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, offset));
		}
	}
	
	public override void StopEffect() {		
		Destroy(_scrollingImageOverlay);
	}
}
