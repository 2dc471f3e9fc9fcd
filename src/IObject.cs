/// <summary>
/// Implemented by anything exposing a read-only string named explicitType.
/// </summary>
public interface IObject 
{
	string explicitType { get; }
}
