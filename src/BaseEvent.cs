/// <summary>
/// Carries an event type string and optional data, plus a consumed flag that Consume sets and
/// nothing clears.
/// </summary>
public class BaseEvent 
{
	private string _eventType;
	private object _data;
	private bool _consumed;
	public BaseEvent (string eventTypeIn, object dataIn = null)
	{
		_eventType = eventTypeIn;
		_data = dataIn;
	}

	public string type {
		get{ return _eventType; }
	}

	public object data {
		get{ return _data; }
	}

	public bool consumed {
		get{ return _consumed; }
	}

	public void Consume() {
		_consumed = true;
	}
}
