/*
 * Sizes a modal backdrop to the popup camera at Start. The ModalLayerSprite child and the
 * BoxCollider get the same width and height, so the collider covers the whole sprite. Height is
 * the popup UIRoot's active height, and width is at least the camera's pixel width.
 */
using UnityEngine;

public class ModalLayer : MonoBehaviour {
	public ModalLayer() {}

	private void Start() {
		var popupCamera = GameObject.Find("PopupCamera").GetComponent<Camera>();
		var popupCameraRoot = popupCamera.transform.parent.GetComponent<UIRoot>();

		var ratio = popupCamera.pixelHeight / popupCameraRoot.activeHeight;
		var height = popupCameraRoot.activeHeight;
		var width = Mathf.Ceil(popupCameraRoot.activeHeight * ratio);
		width = Mathf.Max(width, popupCamera.pixelWidth);

		// Scale to match camera exactly
		var sprite = WBTools.FindChildByName(gameObject, "ModalLayerSprite").GetComponent<UISprite>();
		sprite.width = (int)width;
		sprite.height = (int)height;

		// Scale Box Collider
		gameObject.GetComponent<BoxCollider>().size = new Vector3(width, height, 0.0f);
	}
}
