using UnityEngine;

/// <summary>
/// Empty behaviour with no effect when attached.
/// </summary>
public class PlayChromaBaseLayer : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {        
    }
}
