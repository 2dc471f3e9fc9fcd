/// <summary>
/// Pairs an event name with a leaderboard id and a score variable name.
/// </summary>
public struct ReportScoreEventStruct
{
	public string eventName;
	public string leaderBoardId;
	public string scoreVarName;
}
