/// <summary>
/// BaseEvent carrying a VarData payload plus the variable's value before the change.
/// </summary>
public class VarEvent<T> : BaseEvent
{
	public T previousVal;

	public VarEvent (string eventTypeIn, VarData<T> dataIn, T previousValIn) : base(eventTypeIn, dataIn)
	{
		previousVal = previousValIn;
	}

	public VarData<T> varData {
		get{ return data as VarData<T>; }
	}
}
