using Entitas;

/// <summary>
/// Touch order: the touch bridge updates TouchKit and turns gestures into commands itself.
/// </summary>
public class TouchInputSystems : Feature
{
    public TouchInputSystems(Contexts contexts)
    {
        Add(new InitializeTouchInputSystem(contexts));
    }
}
