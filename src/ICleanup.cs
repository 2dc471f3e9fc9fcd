/// <summary>
/// Implemented by objects that offer a single Cleanup method taking no arguments.
/// </summary>
public interface ICleanup
{
	void Cleanup();
}
