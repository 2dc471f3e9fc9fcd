/*
 * Rebuilds a single-column table of action buttons for one actor part, destroying the previous
 * buttons, adding one ActionButton per action, then asking the UITable added in Awake to lay them
 * out again.
 */
using UnityEngine;
using System.Collections;

public class ActorPartView : MonoBehaviour
{
	UITable _table;
	ArrayList _buttons = new ArrayList();

	public void SetActorPart(ActorPartVO actorPart)
	{
		foreach(GameObject button in _buttons)
		{
			Destroy(button);
		}
		_buttons = new ArrayList();

        int buttonCount = 0;

		foreach(ActionVO action in actorPart.actions)
		{	
			string buttonResource = Singleton<ResourceManager>.Instance.GetResourceByName(ResourceNames.ACTION_BUTTON);
			GameObject button = NGUITools.AddChild(gameObject, (GameObject)Resources.Load(buttonResource, typeof(GameObject)));
			ActionButton buttonScript = button.GetComponent<ActionButton>();
			buttonScript.action = action;
			_buttons.Add(button);

            buttonCount++;
		}

        // Needs Awake to have created _table before the first call; the flag makes the table
        // reposition its children rather than doing it immediately.
        _table.repositionNow = true;
    }

	void Awake()
    {
        _table = gameObject.AddComponent<UITable>();
        _table.columns = 1;
	}
	
	void Update()
    {

	}
}
