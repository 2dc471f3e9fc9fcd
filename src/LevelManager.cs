/*
 * Tracks the player's level by comparing the EXPERIENCE var with a list of Level thresholds. It
 * keeps a real level and a "virtual" level, which is capped at LOCKED_MAX_LEVEL while the LOCKED
 * var is true. Both are recomputed whenever EXPERIENCE or LOCKED changes and are written back to
 * the LEVEL and VIRTUAL_LEVEL vars.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level
{
	private int _experienceNeeded;
	private int _levelIndex;

	public Level(int index, int experienceNeededIn)
	{
		_levelIndex = index;
		_experienceNeeded = experienceNeededIn;
	}

	public int experienceNeeded
	{
		get{return _experienceNeeded;}
	}

	public int index
	{
		get{return _levelIndex;}
	}

	public override string ToString ()
	{
		return _levelIndex.ToString();
	}
}

public class LevelManager : Singleton<LevelManager>
{
	//=============================================================================
	// Consts
	//=============================================================================

	public const int TROUBLESHOOT_LEVEL = 1;
	public const int OBJECTIVE_LEVEL = 2;
	public const int START_SCENARIOS = 3;
	public const int ABCDE_LEVEL = 4;
	/// <summary>
	/// Highest level index the virtual level may reach while locked.
	/// </summary>
	public const int LOCKED_MAX_LEVEL = 1;

	//=============================================================================
	// Vars
	//=============================================================================

	Level _virtualCurrentLevel;
	Level _currentLevel;
	List<Level> _levels = new List<Level>();

	//=============================================================================
	// Public Functions
	//=============================================================================

	public LevelManager()
	{
	}

	void Start()
	{
		DontDestroyOnLoad(gameObject);

		Singleton<EventManager>.Instance.AddEventListener(VarName.EXPERIENCE,	_handleExperienceChanged);
		Singleton<EventManager>.Instance.AddEventListener(VarName.LOCKED,		_handleExperienceChanged);

		// Computes the starting levels from whatever experience is already stored.
		_handleExperienceChanged(null);
	}

	void OnDestroy() 
	{
		if(Singleton<EventManager>.exists) {
			Singleton<EventManager>.Instance.RemoveEventListener(VarName.EXPERIENCE,	_handleExperienceChanged);
			Singleton<EventManager>.Instance.RemoveEventListener(VarName.LOCKED,		_handleExperienceChanged);
		}
	}

	public void Init()
	{
		_handleExperienceChanged(null);
	}

	public void AddLevel(Level level)
	{
		_levels.Add(level);
	}

	//=============================================================================
	// Private Functions
	//=============================================================================

	void _handleExperienceChanged(BaseEvent evt)
	{
		// Walks the levels in list order and stops at the first one not reached, so levels must be
		// added in ascending order of experienceNeeded. Example: thresholds 0, 100 and 250 for
		// indexes 1, 2 and 3, with experience 120 and locked true. Index 1 sets both levels, index
		// 2 sets only the real level, and index 3 breaks the loop, giving virtual 1 and real 2.
		int currentExperience = Singleton<VarManager>.Instance.GetVar<int>(VarName.EXPERIENCE);
		Level prevVirtualLevel = _virtualCurrentLevel;
		Level prevRealLevel = _currentLevel;

		bool locked = Singleton<VarManager>.Instance.GetVar<bool>(VarName.LOCKED);

		for(int i = 0; i < _levels.Count; i++)
		{
			Level level = _levels[i];
			if(currentExperience >= level.experienceNeeded)
			{
				if(!locked || level.index <= LOCKED_MAX_LEVEL)
					_virtualCurrentLevel = level;
				_currentLevel = level;
			}
			else
				break;
		}

		// Vars are written only when the Level reference changed; if no level is ever reached the
		// fields stay null and nothing is written.
		if(_virtualCurrentLevel != prevVirtualLevel)
			Singleton<VarManager>.Instance.SetVar<int>(VarName.VIRTUAL_LEVEL,	_virtualCurrentLevel.index);
		if(_currentLevel != prevRealLevel)
			Singleton<VarManager>.Instance.SetVar<int>(VarName.LEVEL,			_currentLevel.index);
	}

	//=============================================================================
	// Properties
	//=============================================================================

	public Level currentLevel
	{
		get{return _currentLevel;}
	}
	
	public Level virtualCurrentLevel
	{
		get{return _virtualCurrentLevel;}
	}

	public Level maxLevel
	{
		// Assumes the last added level is the highest; with no levels added the index is -1 and
		// the list indexer throws.
		get{return levels[levels.Count - 1];}
	}

	public List<Level> levels
	{
		get{return _levels;}
	}
}
