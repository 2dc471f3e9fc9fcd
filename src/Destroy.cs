/*
 * Deletes the GameObject it is attached to as soon as Unity wakes the component.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {
    private void Awake ()
    {
        Destroy(gameObject);
    }
}
