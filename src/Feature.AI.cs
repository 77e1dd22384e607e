/*
 * Groups the AI systems into two features whose systems run in the order they are added.
 */
using Entitas;

public class AISystems : Feature
{
	public AISystems(Contexts contexts)
	{
		// Runs first so combat hits flag monsters as in combat before the enter and exit systems
		// collect and handle that change in the same pass.
		Add(new ProcessCombatActionsSystem(contexts));
		Add(new MonsterEnterCombatSystem(contexts));
		Add(new MonsterExitCombatSystem(contexts));

		Add(new UpdateCombatModeSystem(contexts));
		Add(new UpdateAIStateSystem(contexts));
		Add(new UpdateCompanionAIStateSystem(contexts));
	}
}


public class AIViewLogicSystems : Feature
{
	public AIViewLogicSystems(Contexts contexts)
	{
		Add(new InitializeBehaviorManagerSystem(contexts));

		Add(new UpdateBehaviorTreeControllerSystem(contexts));

		Add(new SetPlayerBehaviorControllerForInputTypeSystem(contexts));
		Add(new SetPlayerBehaviorControllerSystem(contexts));
		Add(new SetCompanionBehaviorControllerSystem(contexts));
		Add(new SetMonsterBehaviorControllerSystem(contexts));
		// Runs before AddAIBehaviorSystem, so controllers freed here are back in their pool before
		// new ones are requested.
		Add(new RemoveAIBehaviorSystem(contexts));

		Add(new AddAIBehaviorSystem(contexts));
	}
}
