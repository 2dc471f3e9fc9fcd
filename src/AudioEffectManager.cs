using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Maps event names to effect data and runs an effect whenever a matching event fires.
/// </summary>
public class AudioEffectManager : Singleton<AudioEffectManager>
{
	private Dictionary<string, List<EventStruct>> _effectListeners = new Dictionary<string, List<EventStruct>>();
	private List<Effect> _activeEffects = new List<Effect>();

	/** @private */
    private void Start()
    {
		// Kept across scene loads so registered listeners stay in place.
		DontDestroyOnLoad(transform.gameObject);
    }
	
	/** @Public */
    public void Init()
    {
		// Listeners are added only for events registered before Init; events registered later get
		// none unless Init runs again.
		foreach(string eventName in _effectListeners.Keys)
		{
			Singleton<EventManager>.Instance.AddEventListener(eventName, _HandleEvent);
		}
    }
	
	/** @private */
	private void OnDestroy()
	{
		// Removing listeners here is useless since this manager will never get destroyed.
		// But this is here as a reference to where you would remove the listeners to not pollute the EventHandler.

		if(Singleton<EventManager>.exists)
		{
			foreach(string eventName in _effectListeners.Keys)
			{
				Singleton<EventManager>.Instance.RemoveEventListener(eventName, _HandleEvent);
			}
		}
	}

	/** @Public */
	public void RegisterEffect(string eventName, EffectData effectData, object eventData = null, List<string> excludeStates = null)
	{
		// Several effects can share one event and all of them run in registration order.
		if(!_effectListeners.ContainsKey(eventName))
		{
			_effectListeners.Add(eventName, new List<EventStruct>());
		}
		
		EventStruct eventStruct = new EventStruct();
		eventStruct.effectData = effectData;

		// Null filters are left unset, so that check is skipped and the effect runs for any data
		// or state.
		if(eventData != null)
		{
			eventStruct.eventData = eventData;
		}
		if(excludeStates != null)
		{
			eventStruct.excludeStates = excludeStates;
		}

		_effectListeners[eventName].Add(eventStruct);
	}
		
	/** @Private */
	private void Update()
	{
		// An effect that completes during UpdateEffect would change this list while it is being
		// iterated.
		foreach(Effect effect in _activeEffects)
		{
			effect.UpdateEffect();
		}
	}
	
	/** @private */
	private void _HandleEvent(BaseEvent evt)
	{
		List<EventStruct> eventStructs = _effectListeners[evt.type];
		
		if(eventStructs != null)
		{
			foreach(EventStruct eventStruct in eventStructs)
			{
				// Data is compared by value, so a boxed value matches an equal one.
				if(eventStruct.eventData != null && !eventStruct.eventData.Equals(evt.data))
				{
					continue;
				}
				
				if(eventStruct.excludeStates != null && eventStruct.excludeStates.Contains(Singleton<StateManager>.Instance.state))
				{
					continue;
				}

				EffectData effectData = eventStruct.effectData;
				
				// A new effect instance is made for every match and is destroyed when it
				// completes.
				Effect effect = effectData.CreateEffect(gameObject);
				
				_activeEffects.Add(effect);
				// Subscribe before starting, because effects that complete synchronously raise the
				// event inside StartEffect.
				effect.EffectCompleted += _HandleEffectCompleted;
				effect.StartEffect(evt);
			}
		}
	}

	/** @private */
	private void _HandleEffectCompleted(Effect effect)
	{
		// Unsubscribing first stops one instance from being handled twice.
		effect.EffectCompleted -= _HandleEffectCompleted;
		effect.StopEffect();
		_activeEffects.Remove(effect);

		Destroy(effect);
	}
}
