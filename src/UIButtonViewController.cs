/*
 * Selectable view wrapping a Unity Button, letting callers add and remove click callbacks on its
 * onClick event; Awake and OnEnable only defer to the base class.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[ExecuteInEditMode]
public class UIButtonViewController : UISelectableViewController
{
    [SerializeField] Button button;

    public override void Awake()
    {
        base.Awake();
    }

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public void AddButtonPressed(UnityAction callback)
    {
        button.onClick.AddListener(callback);
    }

    public void RemoveButtonPressed(UnityAction callback)
    {
        button.onClick.RemoveListener(callback);
    }
}
