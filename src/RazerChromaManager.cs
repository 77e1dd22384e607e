/*
 * Holds a global static switch for Razer Chroma, which starts disabled.
 */
using UnityEngine;

public class RazerChromaManager : MonoBehaviour
{
    public static bool enableRazerChroma = false;
}
