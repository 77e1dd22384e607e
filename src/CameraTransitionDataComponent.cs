/*
 * Component holding the camera transition data for an entity.
 */
using CatQuest.Data;

[Framework]
public class CameraTransitionDataComponent : Entitas.IComponent
{
    public CameraTransitionData value;
}
