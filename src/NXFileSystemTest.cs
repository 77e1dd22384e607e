/*
 * Component whose Awake and Start hooks are both empty.
 */
using UnityEngine;

public class NXFileSystemTest : MonoBehaviour
{
    void Awake()
    {
    }

    void Start()
    {
    }
}
