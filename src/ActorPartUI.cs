/*
 * Wires an actor-part panel together: on Awake it finds the title label and attaches the
 * action-button view, the connector view and the carrousel to named children, then routes each
 * carrousel selection to both views. SetActor fills the title and hands the actor to the
 * carrousel, and relies on Awake having already assigned these fields.
 */
using UnityEngine;

public class ActorPartUI : MonoBehaviour
{
    bool _initialized;
    ActorPartCarrousel _actorPartCarrousel;
    ActorPartView _actorPartView;
    ActorPartLineView _actorPartLineView;

    UILabel _title;

	void Awake()
    {
		// The flag keeps the components from being added and the handler subscribed a second time.
		if (!_initialized)
        {
			_initialized = true;
            
            _title = WBTools.FindChildByName(gameObject, "Title").GetComponent<UILabel>();

            _actorPartView = WBTools.FindChildByName(gameObject, "ActionButtonsContainer").AddComponent<ActorPartView>();            
            _actorPartLineView = WBTools.FindChildByName(gameObject, "ActorPartLineContainer").AddComponent<ActorPartLineView>();
            _actorPartCarrousel = WBTools.FindChildByName(gameObject, "ActorPartButtonsContainer/Scroll View").AddComponent<ActorPartCarrousel>();
            _actorPartCarrousel.SelectedChanged += _handleSelectedActorPartChanged;
        }
    }

    /// <summary>
    /// One selection updates both the action buttons and the connector line for that part.
    /// </summary>
    void _handleSelectedActorPartChanged(ActorPartVO actorPart)
    {
        _actorPartView.SetActorPart(actorPart);
        _actorPartLineView.SetActorPart(actorPart);
    }
    
    public void SetActor(ActorVO actorVO)
    {
        _title.text = actorVO.name;
        _actorPartCarrousel.SetActor(actorVO);
    }
}
