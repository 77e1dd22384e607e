/*
 * Empty subclass of UnityEngine.Object with a parameterless constructor and no state.
 */
using UnityEngine;

public class GameEntityObjectWrapper : Object
{
    public GameEntityObjectWrapper()
    {
    }
}
