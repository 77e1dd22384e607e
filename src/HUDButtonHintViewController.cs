using UnityEngine;

/// <summary>
/// A player's button hint on the HUD.
/// </summary>
public class HUDButtonHintViewController : MonoBehaviour
{
}
