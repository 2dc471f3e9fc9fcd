/*
 * Defines named variables with a runtime type tag; the generic subclass holds a typed value and
 * announces every assignment through EventManager.
 */
using UnityEngine;

public class VarData {
    public string varName;
    private readonly System.Type _type;
    public System.Type type { get { return _type; } }

    protected VarData (string varNameIn, System.Type typeIn) {
        varName = varNameIn;
        _type = typeIn;
    }

    public override string ToString () {
        return string.Empty;
    }

    public virtual void Reset () {

    }
}

public class VarData<T> : VarData {
    public T initialValue;
    private T _val;
    public T val {
        get {
            return _val;
        }
        set {
            T prevVal = _val;
            _val = value;
            // Fires a VarEvent carrying the previous value on every assignment, even when the
            // value is unchanged.
            Singleton<EventManager>.Instance.DispatchEvent(new VarEvent<T>(varName, this, prevVal));
        }
    }

    public VarData (string varNameIn, T initialValueIn) : base(varNameIn, typeof(T)) {
        initialValue = initialValueIn;
        // Sets the field directly, so construction dispatches no event, whereas Reset goes through
        // val and does.
        _val = initialValue;
    }

    public override void Reset () {
        val = initialValue;
    }

    /// <summary>
    /// Only int and float vars change. diff must box to the same type as the var, so passing 2f to
    /// an int var throws InvalidCastException.
    /// </summary>
    public void AddToVar<VAR_T> (VAR_T diff) {
        if (type == typeof(int)) {
            val = (T)(object)((int)(object)val + (int)(object)diff);
        }
        if (type == typeof(float)) {
            val = (T)(object)((float)(object)val + (float)(object)diff);
        }
    }

    public override string ToString () {
        return val.ToString();
    }
}
