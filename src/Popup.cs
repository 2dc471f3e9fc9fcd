using UnityEngine;

/**
 * A MonoBehavior that will be added to popup prefabs
 * so we can get UI events for open/close/etc
 */
public class Popup : MonoBehaviour
{
	public virtual void HandlePopupOpen ()
	{
		// Play opening tween/anim
	}

	public virtual void HandlePopupOpened ()
	{
		//Fires after the popup is done opening
	}

	public virtual void HandlePopupClose ()
	{
		// Play closing tween/anim
	}

	public virtual void HandlePopupClosed ()
	{
		// Remove gameobject after tween/anim is complete
	}
}
