/*
 * Shows a quest-status icon with optional text on a world object. `ShowIcon` picks the sprite for
 * a `MetaIconType` and moves the text's local Y to suit that icon's height. The icon and the text
 * are shown and hidden separately. Each pool hook clears and hides the text, so a reused instance
 * starts with no label. The icon is not hidden by these hooks and keeps its last state.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using CatQuest;
using Gardaro.Core;

public class WorldUIMetaIconViewController : PoolableMonoBehaviour
{
    [SerializeField] SpriteRenderer iconSpriteRenderer;
    [SerializeField] TextMeshPro textRenderer;

    [Header("[ Sprites ]")]
    [SerializeField] Sprite mainQuestAvailable;
    [SerializeField] Sprite sideQuestAvailable;
    /// <summary>
    /// The `@` prefix lets the C# keyword `new` serve as a field name.
    /// </summary>
    [SerializeField] Sprite @new;
    [SerializeField] Sprite inProgress;
    [SerializeField] Sprite bookKeeper;

    protected internal override void OnCreateInstance()
    {
        textRenderer.text = string.Empty;
        HideText();
    }

    protected internal override void OnGetInstance()
    {
        textRenderer.text = string.Empty;
        HideText();
    }

    protected internal override void OnReturnInstance()
    {
        textRenderer.text = string.Empty;
        HideText();
    }

    public void ShowIcon(MetaIconType type)
    {
        // The renderer is enabled before the switch, so an unsupported type throws with the
        // renderer on and the previous sprite still in place.
        iconSpriteRenderer.enabled = true;
        switch (type)
        {
            case MetaIconType.MainQuestAvailable:
                iconSpriteRenderer.sprite = mainQuestAvailable;
                // Main-quest text sits highest at 1. Side-quest and bookkeeper text sit at 0.85,
                // and new and in-progress text at 0.7.
                textRenderer.transform.SetLocalY(1f);
                break;
            case MetaIconType.SideQuestAvailable:
                iconSpriteRenderer.sprite = sideQuestAvailable;
                textRenderer.transform.SetLocalY(0.85f);
                break;
            case MetaIconType.New:
                iconSpriteRenderer.sprite = @new;
                textRenderer.transform.SetLocalY(0.7f);
                break;
            case MetaIconType.InProgress:
                iconSpriteRenderer.sprite = inProgress;
                textRenderer.transform.SetLocalY(0.7f);
                break;
            case MetaIconType.BookKeeper:
                iconSpriteRenderer.sprite = bookKeeper;
                textRenderer.transform.SetLocalY(0.85f);
                break;
            default:
                throw new UnityException("WorldUIMetaIconViewController::ShowIcon - unsupported MetaIconType");
        }
    }

    public void HideIcon()
    {
        iconSpriteRenderer.enabled = false;
    }

    /// <summary>
    /// Only sets the string; the text stays hidden until `ShowText`.
    /// </summary>
    public void SetText(string text)
    {
        textRenderer.text = text;
    }

    public void ShowText()
    {
        textRenderer.enabled = true;
    }

    public void HideText()
    {
        textRenderer.enabled = false;
    }
}
