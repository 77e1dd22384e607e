/*
 * A component whose Start and Update bodies are both empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloseButton : MonoBehaviour
{
    void Start() {}
    void Update() {}
}
