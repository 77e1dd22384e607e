/*
 * Logs the component's enabled flag on enable and disable, and logs 2D trigger enter and exit.
 */
using UnityEngine;

public class TriggerExperiment : MonoBehaviour
{
    void OnEnable()
    {
        Debug.Log(enabled);
    }

    void OnDisable()
    {
        Debug.Log(enabled);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("enter");
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log("exit");
    }
}
