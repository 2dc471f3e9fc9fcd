/*
 * Registers eight tutorials, one for each VIRTUAL_LEVEL value from 0 to 7. Each has a single
 * objective target that is met once VIRTUAL_LEVEL is greater than or equal to its number. For
 * example, SURGEON_RECIPES gets VIRTUAL_LEVEL >= 2. Each constructor receives an id string, that
 * target list and false.
 */
using System.Collections.Generic;

public class InitTutorialsCommand:AbstractCommand
{
  public InitTutorialsCommand()
  {
  }

  public override void Execute()
  {
    // VIRTUAL_LEVEL >= 0 already holds for the var's starting value of 0 from InitVarsCommand.
    Singleton<TutorialManager>.Instance.RegisterTutorial(new GameBasicsTutorial("GAME_BASICS", new List<ObjectiveTarget>{new ObjectiveVarTarget(VarName.VIRTUAL_LEVEL, 0, ComparisonType.GREATER_THAN_OR_EQUAL)}, false));
    Singleton<TutorialManager>.Instance.RegisterTutorial(new SolvingSingleSolutionsTutorial("SOLVING_SINGLE_SOLUTIONS", new List<ObjectiveTarget>{new ObjectiveVarTarget(VarName.VIRTUAL_LEVEL, 1, ComparisonType.GREATER_THAN_OR_EQUAL)}, false));
    Singleton<TutorialManager>.Instance.RegisterTutorial(new SurgeonRecipesTutorial("SURGEON_RECIPES", new List<ObjectiveTarget>{new ObjectiveVarTarget(VarName.VIRTUAL_LEVEL, 2, ComparisonType.GREATER_THAN_OR_EQUAL)}, false));
    Singleton<TutorialManager>.Instance.RegisterTutorial(new SolvingStartScenariosTutorial("SOLVING_START_SCENARIOS", new List<ObjectiveTarget>{new ObjectiveVarTarget(VarName.VIRTUAL_LEVEL, 3, ComparisonType.GREATER_THAN_OR_EQUAL)}, false));
    Singleton<TutorialManager>.Instance.RegisterTutorial(new ABCDEProcedureTutorial("ABCDE_PROCEDURE", new List<ObjectiveTarget>{new ObjectiveVarTarget(VarName.VIRTUAL_LEVEL, 4, ComparisonType.GREATER_THAN_OR_EQUAL)}, false));
    Singleton<TutorialManager>.Instance.RegisterTutorial(new SolvingMutlipleScenariosTutorial("SOLVING_MULTIPLE_SOLUTIONS", new List<ObjectiveTarget>{new ObjectiveVarTarget(VarName.VIRTUAL_LEVEL, 5, ComparisonType.GREATER_THAN_OR_EQUAL)}, false));
    Singleton<TutorialManager>.Instance.RegisterTutorial(new SolvingDifficultScenariosTutorial("SOLVING_DIFFICULT_SCENARIOS", new List<ObjectiveTarget>{new ObjectiveVarTarget(VarName.VIRTUAL_LEVEL, 6, ComparisonType.GREATER_THAN_OR_EQUAL)}, false));
    // Threshold 7 is the highest level index added in InitlevelsCommand.
    Singleton<TutorialManager>.Instance.RegisterTutorial(new GameCompletedTutorial("GAME_COMPLETED", new List<ObjectiveTarget>{new ObjectiveVarTarget(VarName.VIRTUAL_LEVEL, 7, ComparisonType.GREATER_THAN_OR_EQUAL)}, false));
  }

}
