using UnityEngine;

public class GetScreenShot : MonoBehaviour
{
    bool doScreenshot;
    public byte[] screenShotBytes;

    /// <summary>
    /// Whether or not this componet is still waiting
    /// </summary>
    public bool IsWaiting { get { return doScreenshot; } }

    /// <summary>
    /// Begin the screenshot capture process.
    /// </summary>
    public void DoScreenShot()
    {
        // Cleared first so bytes from an earlier capture are not taken as this one's.
        screenShotBytes = null;
        doScreenshot = true;
    }

    void LateUpdate()
    {
    }
}
