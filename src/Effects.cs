/*
 * Effect is a MonoBehaviour base with empty start, stop and update hooks, plus a completion event
 * that subclasses raise through OnEffectCompleted. EffectData holds the target names and an
 * override flag. EffectData<T> builds an effect by adding a T component to the given parent and
 * then letting the subclass initialize it.
 */
using UnityEngine;
using System;

public class Effect : MonoBehaviour {

    public virtual void StartEffect(BaseEvent evt) { }

    public virtual void StopEffect() { }

    public virtual void UpdateEffect() {}

    /// <summary>
    /// Starts with an empty delegate, so raising the event works even when nobody has subscribed.
    /// </summary>
    public event Action<Effect> EffectCompleted = delegate { };

    protected void OnEffectCompleted() {
        EffectCompleted(this);
    }
}

public class EffectData
{
    protected string[] _targetNames;
    protected bool _overrideCurrentEffect;

    public EffectData(string[] targetNamesIn = null, bool overrideCurrentEffectIn = false)
    {
        _targetNames = targetNamesIn;
        _overrideCurrentEffect = overrideCurrentEffectIn;        
    }

    public string[] targetNames { get { return _targetNames; } }
    public bool overrideCurrentEffect { get { return _overrideCurrentEffect; } }

    public virtual Effect CreateEffect(GameObject parent)
    {
        // The non-generic base creates nothing, so callers get null.
        return null;
    }

    protected virtual void _InitEffect(Effect effect)
    {
    }
}

public class EffectData<T> : EffectData where T : Effect
{
    public EffectData(string[] targetNamesIn = null, bool overrideCurrentEffectIn = false) : base(targetNamesIn, overrideCurrentEffectIn)
    {
    }

    public override Effect CreateEffect(GameObject parent)
    {
        Effect effect = parent.AddComponent<T>(); 
        _InitEffect(effect); //Do not remove this is a specific function on the subclass EffectData and thus cannot be called from the Effect class
        return effect;
    }
}
