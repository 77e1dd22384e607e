/*
 * Shows one of two localized terms depending on whether touch input is active, with any other type
 * using the console term. The text stays current while the component is enabled. OnEnable applies
 * the current type before subscribing, so the text is right at once.
 */
using I2.Loc;
using UnityEngine;

public class InputSystemTypeReactiveText : MonoBehaviour, IAnyInputSystemTypeListener
{
    [SerializeField]
    private TMPro.TextMeshProUGUI textMesh;
    
    [TermsPopup("Script")]
    [SerializeField]
    private string touchInputSystemTerm;
    
    [TermsPopup("Script")]
    [SerializeField]
    private string consoleInputSystemTerm;
    
    private void OnEnable()
    {
        var input = Contexts.sharedInstance.input;
        OnAnyInputSystemType(input.inputSystemTypeEntity, input.inputSystemType.value);
        input.inputSystemTypeEntity.AddAnyInputSystemTypeListener(this);
    }

    private void OnDisable()
    {
        var input = Contexts.sharedInstance.input;
        // Removal is skipped when the input context no longer has an input system type entity,
        // since there is then no entity to unsubscribe from.
        if (input.hasInputSystemType)
        {
            input.inputSystemTypeEntity.RemoveAnyInputSystemTypeListener(this);
        }
    }

    public void OnAnyInputSystemType(InputEntity entity, InputSystemType value)
    {
        textMesh.text = value == InputSystemType.Touch ? LocalizationHelper.Translate(touchInputSystemTerm) : LocalizationHelper.Translate(consoleInputSystemTerm);
    }
}
