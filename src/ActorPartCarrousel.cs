/*
 * Scrolls a column of actor part buttons by a single offset _y. Drags move it directly, a fast
 * release flings it with decaying speed, and a slow release or a tap tweens it to the nearest item
 * through iTween's onupdate callback. Update clamps _y, positions every button from it, and raises
 * SelectedChanged when the rounded item index changes. SetActor must run first; until then Update
 * does nothing.
 */
using System;
using System.Collections;
using UnityEngine;

public class ActorPartCarrousel : MonoBehaviour {
	public Action<ActorPartVO> SelectedChanged;

	private float _dragvelocity;
	private float _velocity;
	private float _y;

	private ActorVO _actorVO;
	private ArrayList _actorParts;
	private ArrayList _buttons;

	private bool _isDragging;
	private int _selectedIndex = -1;

	private static int ITEM_HEIGHT = 75;

	public ActorPartCarrousel() {}

	private void OnPress(bool isDown) {
		if(isDown) {
			_isDragging = false;
			iTween.Stop(gameObject);
			_velocity = 0;
			_dragvelocity = 0;
		} else if(Mathf.Abs(_dragvelocity) > 3) {
			_velocity = -_dragvelocity;
		} else if(_isDragging) {
			_SnapToPosition();
		} else {
			_SelectPosition();
		}
	}

	private void _SnapToPosition() {
		iTween.Stop(gameObject);
		var settings = iTween.Hash("from", _y, "to", Mathf.Round(_y/ITEM_HEIGHT)*ITEM_HEIGHT, "time", 0.2f, "onupdate", "_HandleTweenUpdate");
		iTween.ValueTo(gameObject, settings);
		_velocity = 0;
	}

	private void _SelectPosition() {
		iTween.Stop(gameObject);
		// This makes the tapped button's index the target. A button at local y -i*75 + _y - 150
		// gives new_y = i*75 - _y, so _y + new_y rounds to i*75.
		float new_y = -(gameObject.transform.InverseTransformPoint(UICamera.lastHit.point).y + 150);
		var settings = iTween.Hash("from", _y, "to", Mathf.Round((_y + new_y)/ITEM_HEIGHT)*ITEM_HEIGHT, "time", 0.2f, "onupdate", "_HandleTweenUpdate");
		iTween.ValueTo(gameObject, settings);
		_velocity = 0;
	}

	private void _HandleTweenUpdate(float y) {
		_y = y;
	}

	private void OnDrag(Vector2 delta) {
		_isDragging = true;

		var dragv = delta.y;

		if(dragv > 30) dragv = 30;
		if(dragv < -30) dragv = -30;

		_dragvelocity = dragv;
		_y += dragv;
	}

	public void SetActor(ActorVO actorVO) {
		_y = 0;
		// Reset to -1 so the first Update always raises SelectedChanged for the item at offset 0.
		_selectedIndex = -1;
		_actorVO = actorVO;

		if(_buttons != null) {
			foreach(GameObject button in _buttons) {
				Destroy(button);
			}
		}

		_buttons = new ArrayList();
		_actorParts = new ArrayList();

		foreach(var part in actorVO.parts) {
			// Only parts with actions get a button, which keeps _buttons and _actorParts aligned
			// by index.
			if(part.actions.Count > 0) {
				var path = Singleton<ResourceManager>.Instance.GetResourceByName(ResourceNames.ACTOR_PART_BUTTON);
				var actor_part_button = (GameObject)Resources.Load(path, typeof(GameObject));

				var actor_part_object = NGUITools.AddChild(this.gameObject, actor_part_button);
				actor_part_object.GetComponent<ActorPartButton>().actorPart = part;

				_buttons.Add(actor_part_object);
				_actorParts.Add(part); 
			}
		}
	}

	private void Update() {
		if(_actorVO == null) return;

		_y = _y - _velocity;
		if(_y < 0) _y = 0;
		if(_y > (_actorParts.Count-1)*ITEM_HEIGHT) {
			_y = (_actorParts.Count-1)*ITEM_HEIGHT;
		}

		var wasvelocity = _velocity;
		_velocity = _velocity * 0.95f;

		// Speed decays 5% per frame. Once a fling drops below 3 units per frame it snaps; for
		// example, _y 110 tweens to round(110/75)*75 = 75.
		if(Mathf.Abs(wasvelocity) > 3 && Mathf.Abs(_velocity) < 3)  {
			_SnapToPosition();
		}

		var selectedindex = Mathf.RoundToInt(_y/ITEM_HEIGHT);

		if(_selectedIndex != selectedindex) {
			_selectedIndex = selectedindex;
			if(SelectedChanged != null) 
				SelectedChanged((ActorPartVO)_actorParts[_selectedIndex]);
			
		}

		for(int i=0; i<_buttons.Count; i++) {
			GameObject button = (GameObject)_buttons[i];
			// The selected item always sits at local y -150: for i = 2 and _y = 150, -150 + 150 -
			// 150 = -150.
			button.transform.localPosition = new Vector3(0, -i*ITEM_HEIGHT + _y - 150, 0);
			
		}
	}
}
