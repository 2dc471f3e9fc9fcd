/*
 * Runs added commands one after another. _NextCommand attaches the queue's handlers to the current
 * command and executes it. The success handler detaches them and moves on, and success of the last
 * command raises resultCallback with "Success". An error from a necessary command stops the queue
 * and forwards the error. An optional command's error goes to the success handler, so the queue
 * continues. Nothing runs until Start; in continuous mode, a command added while the started queue
 * is idle runs at once.
 */
using System.Collections.Generic;

/**
 * A command queue that can execute multiple commands in order
 */
public class CommandQueue
{
	//If the command queue is continuous and new commands are added after it's finished, it starts executing again
	//Otherwise it will start/stop/reset when told to
	public bool continuous;

	public event CommandCallback resultCallback;
	public event CommandCallback errorCallback;

	private List<CommandObject> _queue;
	private int _currentCommandIndex;
	private bool _started;

	private bool _executing;

	public CommandQueue (bool continuousIn = false, CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null)
	{
		_queue = new List<CommandObject>();
		continuous = continuousIn;
		resultCallback += resultCallbackIn;
		errorCallback += errorCallbackIn;
		Reset();
	}

	public void AddCommand (ICommand command, bool necessary = true)
	{
		_queue.Add(new CommandObject(command, necessary));

		if (continuous && _started && !_executing) {
			// After a finished run the index still points at the last completed command, so it
			// steps onto the new one: with 3 done (index 2), adding a 4th moves it to 3. On an
			// empty queue the index stays 0.
			if (_currentCommandIndex < _queue.Count - 1) {
				_currentCommandIndex++;
			}
			_NextCommand();
		}
	}

	/**
	 * Starts or restarts the command queue
	 */
	public void Start()
	{
		_started = true;

		if (!continuous) {
			Reset();
			_NextCommand();
		} else if (!_executing && _currentCommandIndex < _queue.Count) {
			_NextCommand();
		}
	}

	public void Stop()
	{
		_started = false;
	}

	public void Reset()
	{
		_currentCommandIndex = 0;
	}

	private void _NextCommand()
	{
		if (!_started ||_currentCommandIndex >= _queue.Count) {
			return;
		}

		_executing = true;

		CommandObject currentCommand = _queue[_currentCommandIndex];
		ICommand command = currentCommand.command;
		command.resultCallback += _HandleCommandSuccess;
		if (currentCommand.necessary) {
			command.errorCallback += _HandleCommandFailed;
		} else {
			command.errorCallback += _HandleCommandSuccess;
		}
		command.Execute();
	}

	private void _HandleCommandSuccess (object result)
	{
		_executing = false;

		ICommand command = _queue[_currentCommandIndex].command;
		_RemoveEventListeners(command);

		if (_currentCommandIndex == _queue.Count - 1) {
			if (resultCallback != null) {
				resultCallback("Success");
			}
		} else {
			_currentCommandIndex++;
			_NextCommand();
		}
	}

	private void _HandleCommandFailed (object result)
	{
		_executing = false;
		Stop();

		ICommand command = _queue[_currentCommandIndex].command;
		_RemoveEventListeners(command);

		if (errorCallback != null) {
			errorCallback(result);
		}
	}

	private void _RemoveEventListeners (ICommand command)
	{
		command.resultCallback -= _HandleCommandSuccess;
		command.errorCallback -= _HandleCommandFailed;
		// All three are removed because the error callback may hold either handler, depending on
		// necessary.
		command.errorCallback -= _HandleCommandSuccess;
	}

	private struct CommandObject
	{
		public ICommand command;
		public bool necessary;

		public CommandObject (ICommand commandIn, bool necessaryIn)
		{
			command = commandIn;
			necessary = necessaryIn;
		}
	}
}
