/*
 * Raises Press or Release on each press-state change, passing the object last given to SetData, or
 * null if none was given.
 */
using System;
using UnityEngine;

public class UIDelegateButton : MonoBehaviour
{
	public event Action<object> Press;
	public event Action<object> Release;
	private object _data;

	public void SetData(object data) {
		_data = data;
	}
	
	private void OnPress(bool isPressed)
	{
		if (!isPressed) {
			if (Release != null) {
				Release(_data);
			}
		} else {
			if (Press != null) {
				Press(_data);
			}
		}
	}
}
