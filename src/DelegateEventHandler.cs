/// <summary>
/// Handler signature that receives a single BaseEvent and returns nothing.
/// </summary>
public delegate void DelegateEventHandler( BaseEvent evt );
