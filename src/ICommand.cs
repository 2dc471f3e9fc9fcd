/// <summary>
/// A command started by Execute that reports outcomes through separate result and error events.
/// </summary>
public interface ICommand
{
	event CommandCallback resultCallback;
	event CommandCallback errorCallback;

	void Execute();
}
