/*
 * Smooths the unscaled frame time and draws it top-left as milliseconds and frames per second,
 * with text 6% of screen height.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
    const float deltaTimeTransitionRate = 0.1f;
    float deltaTime = 0f;

    void Update()
    {
        // Moves a tenth of the gap each frame: from 0.016, a 0.026 frame brings it to 0.017.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * deltaTimeTransitionRate;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 6 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 6 / 100;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);

        float ms = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", ms, fps);

        GUI.Label(rect, text, style);
    }
}
