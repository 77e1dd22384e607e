/*
 * Stores two linked transforms, each with a facing vector, plus a static right and left dropdown
 * list.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class TeleportPoint : MonoBehaviour 
{
    public Transform p1;
    public Transform p2;
    static ValueDropdownList<Vector2> Facings = new ValueDropdownList<Vector2>()
    {
        { "Right", Vector2.right },
        { "Left", Vector2.left }
    };
    public Vector2 p1facing = Vector2.right;
    public Vector2 p2facing = Vector2.left;
}
