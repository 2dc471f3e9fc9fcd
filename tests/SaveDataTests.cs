/*
 * Runs the game's own start-up commands to register vars and save data. A save is written through
 * a game event, the game restarts against the same folder, and the save loads back. A second check
 * shows that a failed load leaves the registered defaults untouched.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The persisted vars, set up and loaded by the game's own start-up commands.
/// </summary>
public class SaveDataTests
{
	/// <summary>The start-up commands that register the vars, then read the save data.</summary>
	static void StartUp()
	{
		new InitModelCommand().Execute();
		new InitVarsCommand().Execute();
		new InitSaveDataCommand().Execute();
	}

	static string SelectionModifier()
	{
		// Builds the first scenario's selection modifier var name from its prefix, id and suffix,
		// so the save also carries a per-scenario int.
		return VarName.PREFIX_SCENARIO + Singleton<GameManager>.Instance.model.scenarios[0].id + VarName.SUFFIX_SELECTION_MODIFIER;
	}

	[Fact]
	public void SavedVarsAreWrittenOnASaveEventAndLoadBackWithTheirTypes()
	{
		string data = Harness.Reset();
		StartUp();
		new LoadSaveDataCommand().Execute();
		VarManager vars = Singleton<VarManager>.Instance;
		string file = Path.Combine(data, "save.wb");

		vars.SetVar(SelectionModifier(), -1);
		// Setting a var does not write the file; dispatching FAIL_SCENARIO does.
		Assert.False(File.Exists(file));
		Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.FAIL_SCENARIO));
		Assert.True(File.Exists(file));
		vars.SetVar(VarName.EXPERIENCE, 7);
		vars.SetVar(VarName.HIGHSCORE, 1200);

		Harness.Reset();
		// Pointing persistentDataPath back at the first folder lets the fresh start-up find the
		// file written before the reset.
		Application.persistentDataPath = data;
		StartUp();
		int completed = 0;
		Singleton<SaveDataManager>.Instance.LoadCompleted += () => completed++;
		new LoadSaveDataCommand().Execute();

		vars = Singleton<VarManager>.Instance;
		Assert.Equal(7, vars.GetVar<int>(VarName.EXPERIENCE));
		Assert.Equal(1200, vars.GetVar<int>(VarName.HIGHSCORE));
		Assert.Equal(-1, vars.GetVar<int>(SelectionModifier()));
		Assert.Equal(1, completed);
		Assert.True(Singleton<SaveDataManager>.Instance.hasLoaded);
	}

	[Fact]
	public void AMissingOrDamagedFileLeavesTheDefaults()
	{
		string data = Harness.Reset();
		StartUp();
		SaveDataManager saveData = Singleton<SaveDataManager>.Instance;

		Assert.False(saveData.Load("save.wb"));
		File.WriteAllText(Path.Combine(data, "save.wb"), "HIGHSCORE=1200\nEXPERIENCE=seven\n");
		// The valid HIGHSCORE line before the unparsable one is not applied either, as the zero
		// below shows. A failing file changes no var.
		Assert.False(saveData.Load("save.wb"));

		Assert.Equal(0, Singleton<VarManager>.Instance.GetVar<int>(VarName.HIGHSCORE));
		Assert.Equal(0, Singleton<VarManager>.Instance.GetVar<int>(VarName.EXPERIENCE));
		Assert.True(Singleton<VarManager>.Instance.GetVar<bool>(VarName.LOCKED));
		Assert.False(saveData.hasLoaded);
	}
}
