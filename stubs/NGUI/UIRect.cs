// Stand-in for the NGUI plug-in: UIRect, the base of widgets, with the anchor points the game sets.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public Transform target;
		public int absolute;
	}

	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();
}
