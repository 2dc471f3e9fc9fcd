/*
 * Value object for one play session: start and end times, version, end type, score and level, plus
 * a statistics list that starts empty.
 */
using System;
using System.Collections.Generic;

public class StatisticSessionVO : BaseVO
{
	public List<StatisticVO> statistics;
	
	public DateTime startTime;
	
	public DateTime endTime;
	
	public int timePlayed;
	
	public string versionNumber;

	public string endType;
	
	public int score;
	
	public int currentLevel;
	

	public StatisticSessionVO(){
		statistics = new List<StatisticVO>();
		_explicitType = "StatisticSessionVO";
	}
	
	/// <summary>
	/// Only the number of statistics is printed, not each entry.
	/// </summary>
	public override string ToString(){
		string statisticsString = "nr of statistics: " + statistics.Count;
		
		return "StatisticSessionVO. startTime: " + startTime + ", endTime: " + endTime + ", timePlayed: " + timePlayed + ", versionNumber: " + versionNumber + ", endType: " + endType + ", score: " + score + ", currentLevel: " + currentLevel + ", " + statisticsString;
	}
}
