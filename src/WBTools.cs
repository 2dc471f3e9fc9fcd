/*
 * Static Unity helpers for finding children and ancestor components, and for creating a GameObject
 * with one component.
 */
using UnityEngine;

public static class WBTools {
    public static T FindInChildrenByName<T> (GameObject parent, string name) where T : Component {
        // Transform.Find looks only at direct children unless the name is a slash-separated path;
        // null is returned if nothing matches.
        Transform child = parent.transform.Find(name);
        if (child != null) {
            return child.gameObject.GetComponent<T> ();
        }
        return null;
    }

    public static GameObject FindChildByName (this GameObject parent, string name) {
        Transform child = parent.transform.Find(name);
        if (child != null) {
            return child.gameObject;
        }
        return null;
    }

    public static T CreateMonoBehaviourObject<T> () where T : Component {
        GameObject obj = new GameObject();
        // Names the new object after the component type's full name.
        obj.name = typeof(T).ToString();
        return obj.AddComponent<T>();
    }

    public static T FindComponentInParent<T>(GameObject child, bool includeChild = false) where T : Component {
        if (child != null) {
            if (includeChild || child.transform.parent != null) {
                // Starts at child when includeChild is true and at its parent otherwise, then
                // recurses upward until a component is found, returning null once the root is
                // passed.
                GameObject obj = includeChild ? child : child.transform.parent.gameObject;
                T comp = obj.GetComponent<T>();
                if (comp == null) {
                    return FindComponentInParent<T>(obj, false);
                } else {
                    return comp;
                }
            }
        }
        return null;
    }
}
