/*
 * Builds one button per part of an actor inside the child named "Grid", handing each button its
 * part and stacking them downward at a fixed ITEM_HEIGHT spacing, so the third part sits at y =
 * -150.
 */
using System;

using UnityEngine;

public class ActorPartList : MonoBehaviour
{
    static int ITEM_HEIGHT = 75;

	public void SetActor(ActorVO actorVO)
    {
        int loopIndex = 0;

        GameObject grid = WBTools.FindChildByName(gameObject, "Grid");
        foreach (ActorPartVO part in actorVO.parts)
        {
            string buttonResource = Singleton<ResourceManager>.Instance.GetResourceByName(ResourceNames.ACTOR_PART_BUTTON);
            GameObject button = NGUITools.AddChild(grid, (GameObject)Resources.Load(buttonResource, typeof(GameObject)));
            ActorPartButton buttonScript = button.GetComponent<ActorPartButton>();
            buttonScript.actorPart = part;
            // Buttons added by an earlier SetActor call are not removed here, so positions restart
            // at zero below any existing ones.
            button.transform.localPosition = new Vector3(0, -loopIndex * ITEM_HEIGHT, 0);
            loopIndex++;
        }
    }

    public System.Action<ActorPartVO> SelectedChanged;
}
