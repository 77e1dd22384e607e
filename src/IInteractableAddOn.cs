/// <summary>
/// A check on the same object as an Interactable: both must pass for it to create its trigger or
/// to be interacted with.
/// </summary>
public interface IInteractableAddOn
{
    bool TriggerCheck();
    bool InteractCheck();
}
