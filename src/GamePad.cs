using UnityEngine;

public class GamePad : MonoBehaviour
{
    /// <summary>
    /// The default -1 is not a valid Rewired player id.
    /// </summary>
    public int playerId = -1; // The Rewired player id of this character
}
