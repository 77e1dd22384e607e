/*
 * Reacts to input entities gaining or replacing an input system type; for each one it looks up the
 * game entity with player id 0 and reads the new type.
 */
using Entitas;
using System.Collections.Generic;

public class ChangeBehaviourWithInputSystemTypeSystem : ReactiveSystem<InputEntity>
{
	private Contexts contexts;

	public ChangeBehaviourWithInputSystemTypeSystem(Contexts contexts) : base(contexts.input)
	{
		this.contexts = contexts;
	}

	protected override void Execute(List<InputEntity> entities)
	{
		foreach (InputEntity e in entities)
		{
			GameEntity player = contexts.game.GetEntityWithPlayerId(0);

			var inputType = e.inputSystemType.value;
		}
	}
	
	/// <summary>
	/// Accepts every collected entity without rechecking its components.
	/// </summary>
	protected override bool Filter(InputEntity entity) => true;

	protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context) =>
		context.CreateCollector(InputMatcher.InputSystemType);
}
