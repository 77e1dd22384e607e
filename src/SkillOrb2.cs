/*
 * Shows one spell slot whose icon tints with the owning player's mana. SetSpell stores the player
 * id, then Initialize looks up that player entity, registers this orb as its mana listener and
 * seeds the cached mana. After that, OnMana pushes each mana change, and the tint becomes the
 * enabled or disabled colour by comparing mana with the spell's cost. A killed caster freezes the
 * orb: mana updates are ignored, selection is forced off and the dead colour is shown. TearDown
 * unregisters the listener.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class SkillOrb2 : MonoBehaviour, IManaListener
{
    [SerializeField] private Image image, selectedImage;
    [SerializeField] private TextMeshProUGUI costText;

    /// <summary>
    /// deadDisabledColor and highLightColor start as all-zero colours until SetColors is called.
    /// </summary>
    private Color enabledColor = Color.white,
        disabledColor = new Color(0.4f, 0.4f, 0.4f, 1),
        deadDisabledColor,
        highLightColor;

    private SpellAttained spell;

    private int mana;

    private GameEntity playerEntity;
    private int playerID;

    private bool casterKilled;
	
    /// <summary>
    /// Removes any earlier registration first, so calling this again (as SetSpell does) leaves one
    /// listener on the current player only.
    /// </summary>
    public void Initialize()
    {
        if (playerEntity != null)
        {
            playerEntity.RemoveManaListener(this);
        }
        
        playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(playerID);
        playerEntity.AddManaListener(this);
        mana = playerEntity.mana.value;
    }

    public void TearDown()
    {
        if (playerEntity != null && playerEntity.hasManaListener)
        {
            playerEntity.RemoveManaListener(this);
        }

        playerEntity = null;
    }

    public void SetSpell(SpellAttained spell, int playerID)
    {
        // playerID must be set before Initialize, which uses it to find the entity.
        this.playerID = playerID;
        Initialize();
        this.spell = spell;
        // A null spell shows the empty-slot sprite at full colour with no cost text;
        // HasEnoughResource is never reached in that branch.
        if (spell == null)
        {
            costText.enabled = false;
            image.sprite = Contexts.sharedInstance.gUI.gUIBase.value.emptySlotSprite;
            image.SetNativeSize();
            image.color = enabledColor;
        }
        else
        {
            gameObject.SetActive(true);
            image.sprite = this.spell.data.icon;
            image.SetNativeSize();
            image.color = HasEnoughResource() ? enabledColor : disabledColor;
            costText.enabled = true;
            costText.text = this.spell.data.manaCost.ToString();
        }
    }

    public void SetSelected(bool selected)
    {
        // A dead caster can never appear selected.
        if (casterKilled)
        {
            selected = false;
        }
        
        // Only an affordable, living spell gets the highlight colour; otherwise the disabled or
        // dead tint stays in place.
        if (spell != null && !casterKilled && HasEnoughResource())
        {
            image.color = selected ? highLightColor : enabledColor;
        }

        // Selected orbs grow to 1.3 over 0.1 s; SetUpdate(true) lets the tween run even when the
        // game's time scale is zero.
        image.transform.DOScale(selected ? 1.3f : 1, 0.1f).SetUpdate(true);
    }

    /// <summary>
    /// Needs a non-null spell; callers check spell first. For example, mana 3 against cost 4 is
    /// false.
    /// </summary>
    public bool HasEnoughResource()
    {
        return mana >= spell.data.manaCost;
    }

    public void OnMana(GameEntity entity, int value)
    {
        // While the caster is dead, mana is not even cached, so the value stays at what it was at
        // death.
        if (casterKilled) 
            return;
        
        mana = value;
        if (spell != null)
        {
            image.color = HasEnoughResource() ? enabledColor : disabledColor;
        }
    }
    
    public void SetColors(Color enabled, Color disabled, Color deadDisabled, Color highlight)
    {
        enabledColor = enabled;
        disabledColor = disabled;
        deadDisabledColor = deadDisabled;
        highLightColor = highlight;
    }

    public void SetCasterKilled(bool killed)
    {
        casterKilled = killed;
        if (killed)
        {
            image.color = deadDisabledColor;   
        }
    }
}
