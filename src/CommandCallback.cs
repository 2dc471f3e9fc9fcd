/// <summary>
/// Signature for command result and error callbacks, passing the outcome as an untyped object.
/// </summary>
public delegate void CommandCallback( object result );
