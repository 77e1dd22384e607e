/*
 * Hides and locks the cursor at start when startDisabled is set. F1 toggles between hidden-locked
 * and visible-unlocked, choosing from the current Cursor.visible value.
 */
using UnityEngine;

public class CursorTest : MonoBehaviour
{
    public bool startDisabled;

    private void Start()
    {
        if (startDisabled)
        {
            HideCursor();
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.F1))
        {
            if (Cursor.visible)
                HideCursor();
            else
                ShowCursor();
        }
    }

    void ShowCursor()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    void HideCursor()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }
}
