/*
 * Keeps a stack of input states that command entities drive, and mirrors the stack's top into the
 * unique input state. Each batch of commands is applied in order and then destroyed. If the
 * resulting top differs from the current state, the state is replaced and pending action entities
 * are discarded. Leaving World also stops both player characters.
 */
using System.Collections.Generic;
using Entitas;
using DG.Tweening;

public class ProcessInputStateCommandSystem : ReactiveSystem<InputEntity>
{
    /// <summary>
    /// Only Set clears this stack, so Push and Pop nest states on top of whatever Set last
    /// established.
    /// </summary>
    Stack<InputState> inputStates = new Stack<InputState>();
    InputContext inputContext;
    IGroup<InputEntity> inputActions;
    List<InputEntity> inputActionEntities = new List<InputEntity>();
    GameContext gameContext;

    public ProcessInputStateCommandSystem(Contexts contexts) : base(contexts.input)
    {
        inputContext = contexts.input;
        gameContext = contexts.game;
        inputActions = inputContext.GetGroup(
            InputMatcher.AllOf(InputMatcher.InputPlayerId, 
                InputMatcher.InputAction, 
                InputMatcher.InputActionData));
    }

    protected override void Execute(List<InputEntity> entities)
    {
        foreach (var e in entities)
        {
            var command = e.inputStateCommand.value;
            var state = e.inputStateCommand.state;

            switch (command)
            {
                case InputStateCommand.Push:
                    {
                        inputStates.Push(state);
                    }
                    break;
                case InputStateCommand.Pop:
                    {
                        // Stack.Pop throws on an empty stack, so an extra Pop is ignored instead.
                        if (inputStates.Count > 0)
                        {
                            inputStates.Pop();
                        }
                    }
                    break;
                case InputStateCommand.Set:
                    {
                        inputStates.Clear();
                        inputStates.Push(state);
                    }
                    break;
            }

            // Each command entity is consumed here whatever its command value.
            e.Destroy();
        }

        // An empty stack leaves the current state in place; for example, after Push World and a
        // later Pop, World stays current.
        if (inputStates.Count > 0)
        {
            var currentState = inputContext.inputState.value;
            var nextState = inputStates.Peek();

            if (nextState != currentState)
            {
                inputContext.ReplaceInputState(nextState);

                // Only actions with player id, action id and action data are discarded, so input
                // queued for the old state is not processed under the new one.
                inputActions.GetEntities(inputActionEntities);

                foreach (var inputActionEntity in inputActionEntities)
                {
                    inputActionEntity.Destroy();
                }

                // For example, Set None while in World replaces the state and then halts both the
                // cat and the dog.
                if (inputContext.inputState.value != InputState.World)
                {
                    StopPlayerCharacter(PlayerCharacter.Cat);
                    StopPlayerCharacter(PlayerCharacter.Dog);
                }
            }
        }
    }

    protected override bool Filter(InputEntity entity)
    {
        return entity.hasInputStateCommand;
    }

    protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context)
    {
        return context.CreateCollector(InputMatcher.InputStateCommand);
    }

    /// <summary>
    /// Skips a character that has no entity; otherwise it cancels any roll, kills DOTween tweens on
    /// its rigidbody and clears the moving flag.
    /// </summary>
    void StopPlayerCharacter(PlayerCharacter character)
    {
        var entity = gameContext.GetEntityWithPlayerCharacter(character);
        if (entity!=null)
        {
            if (entity.hasRollCommand) entity.RemoveRollCommand();
            entity.rigidbody2D.value.DOKill();
            entity.isMoving = false;
        }
    }
}
