/*
 * Contract for an achievement service: initialize it, report percent progress by id, hand loaded
 * achievements to a callback, add or reset achievements, and expose its GameObject and Transform.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;

public interface IAchievementManager 
{
	void Initialize();

	void ReportProgress( string achievementId, double percentCompleted );

	void LoadAchievements( Action<IAchievement[]> callback );

	void AddAchievement( Achievement achievement );

	void ResetAchievements();

	GameObject gameObject { get; }

	Transform transform { get; }
}
