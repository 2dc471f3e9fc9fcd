/*
 * An empty component with no behaviour beyond its default constructor.
 */
using UnityEngine;

public class ActorButtonsView : MonoBehaviour {
	public ActorButtonsView() {
		
	}
}
