/*
 * Copies Y scale into Z once on Awake: (1, 3, 1) becomes (1, 3, 3).
 */
using UnityEngine;

public class MatchScaleZtoY : MonoBehaviour
{
    void Awake()
    {
        Vector3 s = transform.localScale;
        s.z = s.y;
        transform.localScale = s;
    }
}
