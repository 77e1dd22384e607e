/*
 * Holds the inventory and menu presentation settings as one ScriptableObject asset: colours,
 * sprites, sound data, prefabs, tween timings and easing. Related values are grouped in nested
 * serializable classes, which Unity stores inline in this asset and shows as foldouts in the
 * Inspector. The type holds data only and passes itself as the type argument of
 * SingletonScriptableObject, so shared access to the asset goes through that base.
 */
using System;
using CatQuest.Data;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Adds an entry to the editor's Create menu; fileName is only the suggested name and path, here
/// inside a Resources folder, for a new asset.
/// </summary>
[CreateAssetMenu(menuName = "CatQuest/Data/Config/Inventory", fileName = "Assets/Resources/NewInventoryConfig")]
public class InventoryConfig : SingletonScriptableObject<InventoryConfig>
{
    /// <summary>
    /// Serializable is what lets Unity save this nested class's fields inside the parent asset;
    /// without it the field holding it would be dropped from the asset.
    /// </summary>
    [Serializable]
    public class GridCellViewConfig
    {
        /// <summary>
        /// The white initialisers apply to newly created assets; without them a Color field starts
        /// as its struct default (0,0,0,0), which is fully transparent black.
        /// </summary>
        public Color unequippedButtonColor = Color.white;
        public Color equippedButtonColor = Color.white;
    }
    
    [Serializable]
    public class SettingsMenuConfig
    {
        public Color normalItemColor;
        public Color highlightedItemColor;
        public Color selectedItemColor;
        public SceneData titleSceneData;
        public CameraTransitionData cameraTransitionData;
        public float sfxSoundThrottle;
    }
    
    /// <summary>
    /// Ease is DOTween's easing enum, so these values can be passed straight to a tween's SetEase
    /// alongside the durations and delay.
    /// </summary>
    [Serializable]
    public class EquipAnimationConfig 
    {
        public float movementDuration;
        public float fadeDuration;
        public float fadeDelay;
        public Ease movementEasing;
        public Ease fadeEasing;
    }
    
    [Serializable]
    public class TitleSceneConfig 
    {
        public Color enabledColor;
        public Color disabledColor;
        public Color selectedColor;
    }
    
    [Serializable]
    public class PageIndicator {
        public Sprite normalSprite;
        public Sprite selectedSprite;
    }
    
    [Serializable]
    public class LanguageSelectConfig {
        public Color normalColor;
        public Color highlightedColor;
        public Color selectedColor;
    }

    [Serializable]
    public class TouchUIConfig {
        public VFXData noControlVFX;
    }
    
    [Serializable]
    public class HighlightGlowSettings
    {
        public float gridCellGlowAlpha;
        public float gridCellGlowScale;
        public float gridCellGlowDuration;
        public float spellSlotGlowScale;
        public float spellSlotGlowAlpha;
        public float spellSlotGlowDuration;
    }
    
    /// <summary>
    /// The tab colours also default to white so a fresh asset shows visible tabs before anything is
    /// set.
    /// </summary>
    [Serializable]
    public class SortSettings
    {
        public Sprite tabActiveSprite;
        public Sprite tabInactiveSprite;
        public Color tabEnabledColor = Color.white;
        public Color tabDisabledColor = Color.white;
    }
    
    [Serializable]
    public class ControllerPromptSettings {
        public SoundData assignmentSuccessSFX;
        public SoundData assignmentCancelSFX;
    }

    [Serializable]
    public class ReconciliationPromptSettings
    {
        public SoundData positiveButtonSFX;
        public SoundData buttonSFX;
    }

    /// <summary>
    /// Each tier pairs a box sprite with a name text colour, so common, legendary and special must
    /// be filled in together to stay consistent.
    /// </summary>
    [Serializable]
    public class ItemTierConfig
    {
        public Sprite commonBox;
        public Sprite legendaryBox;
        public Sprite specialBox;
        
        public Color commonNameTextColor;
        public Color legendaryNameTextColor;
        public Color specialNameTextColor;
    }

    [Serializable]
    public class TextConfig
    {
        public Color itemPassiveDescriptionColor;
    }

    #region Attributes

        /// <summary>
        /// These two colours separate positive from negative numeric values, so they should
        /// contrast with each other.
        /// </summary>
        public Color positiveValueTextColor;
        public Color negativeValueTextColor;

        public Color pageIndicatorColor;
        public Color pageIndicatorSelectedColor;
        
        //element icon
        public Sprite fireElementIcon;
        public Sprite iceElementIcon;
        public Sprite lightningElementIcon;
        public Sprite arcaneElementIcon;
        public Sprite physicalElementIcon;
        public Sprite royalElementIcon;
        
        //element colour
        public Color fireElementColor;
        public Color iceElementColor;
        public Color lightningElementColor;
        public Color arcaneElementColor;
        public Color physicalElementColor;
        public Color royalElementColor;

        /// <summary>
        /// The unequipped and equipped sprites are a pair for the same grid cell, and sit beside
        /// the per-state button colours in GridCellViewConfig.
        /// </summary>
        public Sprite gridCellUnequippedSprite;
        public Sprite gridCellEquippedSprite;
        
        public SoundData inventoryOpenedSFX;
        public SoundData inventoryClosedSFX;
        public SoundData tabChangedSFX;
        public SoundData pageChangedSFX;
        public SoundData selectionChangedSFX;
        public SoundData equipmentEquippedSFX;
        public SoundData spellEquippedSFX;
        public SoundData equipmentUnequippedSFX;
        public SoundData spellUnequippedSFX;
        public SoundData sortButtonSFX;
        public SoundData buttonSFX;
        public SoundData buttonNegativeSFX;
        public SoundData zoomSFX;
        public SoundData sfxVolumeSample;
        
        /// <summary>
        /// These hold prefab references only; instantiating them happens wherever the asset is
        /// read.
        /// </summary>
        public GameObject inventoryViewControllerPrefab;
        public GameObject upgradePanelViewControllerPrefab;
        public GameObject characterRenderCameraPrefab;

        /// <summary>
        /// One default skin per playable character, cat and dog.
        /// </summary>
        public UnitSkinData_Humanoid catDefaultSkinData;
        public UnitSkinData_Humanoid dogDefaultSkinData;

        public Sprite equipButtonSprite;
        public Sprite unequipButtonSprite;
        public Sprite twoPlayerP1Cursor;
        public Sprite twoPlayerP2Cursor;
        public Sprite catEquippedButtonBox;
        public Sprite dogEquippedButtonBox;

        /// <summary>
        /// The active and inactive character values form pairs, with activeTransitionTime as the
        /// shared length of the change between them.
        /// </summary>
        public Color activeCharacterColor;
        public Color inactiveCharacterColor;

        public float activeCharacterScale;
        public float inactiveCharacterScale;

        public float activeTransitionTime;
        
        /// <summary>
        /// Unity's serializer creates an instance for each serializable class field when the asset
        /// loads, so these groups are not null even if never edited.
        /// </summary>
        public GridCellViewConfig gridCellViewConfig;
        public SettingsMenuConfig settingsMenu;
        public EquipAnimationConfig equipAnimationConfig;
        public TitleSceneConfig titleScene;
        public PageIndicator pageIndicator;
        public LanguageSelectConfig languageSelect;
        public TouchUIConfig touchUI;
        public HighlightGlowSettings glowSettings;
        public SortSettings sortSettings;
        public ControllerPromptSettings controllerPromptSettings;
        public ReconciliationPromptSettings reconciliationPromptSettings;
        public ItemTierConfig itemTierConfig;
        public TextConfig textConfig;

        
        #endregion
}
