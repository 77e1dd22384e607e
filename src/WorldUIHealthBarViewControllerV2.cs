/*
 * Draws a health bar over a game entity. `Initialize` stores the entity, sizes the bar from the
 * unit size and the camera preset's health-bar scale, and sets the progress without animation. It
 * then registers for health changes, and each change animates the bar to the clamped health
 * fraction. A pulsing icon and the level digits appear only when the entity's level exceeds the
 * player's level by more than the configured threshold. The return hook uses the stored entity, so
 * `Initialize` must run after each get and before the return.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HealthUI;
using Gardaro.Core;

public class WorldUIHealthBarViewControllerV2 : PoolableMonoBehaviour, IHealthListener
{
    public RectTransform rectTransform;
    [SerializeField] GameObject container;
    [SerializeField] Image icon;
    [SerializeField] ProgressBar progressBar;
    [SerializeField] RectTransform levelNumberContainer;

    [SerializeField] Sprite[] digits;
    [SerializeField] Image[] levelNumber;
    [SerializeField] LayoutElement[] layoutElements;

    private RectTransform cachedIconRectTransform;
    private Vector3 cachedIconScale;

    private GameEntity e;

    protected internal override void OnCreateInstance()
    {
        cachedIconRectTransform = icon.GetComponent<RectTransform>();
        cachedIconScale = icon.transform.localScale;
    }

    protected internal override void OnGetInstance()
    {
        icon.enabled = false;
        cachedIconRectTransform.localScale = cachedIconScale;
        // `Initialize` sets this scale again through `UpdateScale`.
        rectTransform.localScale = Vector3.one * Contexts.sharedInstance.config.cameraPreset.value.uiScales.healthBars;
    }

    protected internal override void OnReturnInstance()
    {
        e.RemoveHealthListener(this);
        e = null;
        cachedIconRectTransform.DOKill();
    }

    public void Initialize(GameEntity e)
    {
        this.e = e;
        UpdateScale(Contexts.sharedInstance.config.cameraPreset.value.uiScales.healthBars);
        progressBar.SetProgress(GetHealthNormalized(), false);
        e.AddHealthListener(this);

        cachedIconRectTransform.DOKill();
        // The pulse starts at 0.55. The tween adds 0.08 and yoyos with -1 loops, so the icon
        // swings between 0.55 and 0.63 until it is killed.
        icon.rectTransform.localScale = Vector3.one * 0.55f;

        var monsterConfig = Contexts.sharedInstance.config.gameConfig.value.monsterSettings;
        var currentLevel = Contexts.sharedInstance.gameState.level.value;
        var entityLevelDiff = e.unitLevel.value - currentLevel;
        var levelDiffThreshold = monsterConfig.highLevelMonsterDifference;
        // Example: with the entity at level 12, the player at level 8 and a threshold of 3, the
        // difference of 4 shows the icon. A difference of exactly 3 does not.
        if (entityLevelDiff > levelDiffThreshold)
        {
            icon.enabled = true;
            var targetScale = Vector3.one * 0.08f;
            cachedIconRectTransform.DOBlendableScaleBy(targetScale, 0.5f)
                .SetLoops(-1, LoopType.Yoyo);
            SetLevel(e.unitLevel.value);
        }
        else
        {
            SetLevel(0);
        }

    }

    private float GetHealthNormalized()
    {
        // `Clamp01` keeps the bar inside 0..1 even when health is negative or above the maximum.
        return Mathf.Clamp01((float)e.health.value / (float)Utils.GetMaxHealth(e));
    }

    void IHealthListener.OnHealth(GameEntity entity, int value)
    {
        progressBar.SetProgress(GetHealthNormalized(), true);
    }

    /// <summary>
    /// Slot 0 holds the ones digit. Each digit value indexes `digits`, so that array needs ten
    /// sprites. For 123, slots 0-2 get 3, 2 and 1, and slot 3 is cleared because the level is under
    /// 1000. Level 0 clears every slot.
    /// </summary>
    void SetLevel(int level)
    {
        var digit0 = level % 10;
        var digit1 = (level % 100) / 10;
        var digit2 = (level % 1000) / 100;
        var digit3 = level / 1000;

        levelNumber[0].sprite = level > 0 ? digits[digit0] : null;
        levelNumber[1].sprite = level >= 10 ? digits[digit1] : null;
        levelNumber[2].sprite = level >= 100 ? digits[digit2] : null;
        levelNumber[3].sprite = level >= 1000 ? digits[digit3] : null;

        for (int i = 0; i < 4; i++)
        {
            var sprite = levelNumber[i].sprite;
            var desiredWidth = 0f;
            if (sprite != null)
            {
                // Keeps the sprite's aspect at the container's height: a 20×40 sprite in a
                // container 30 high gets width 15.
                desiredWidth = sprite.rect.width * (levelNumberContainer.rect.height / sprite.rect.height);
            }
            layoutElements[i].preferredWidth = desiredWidth;
            // Empty slots get zero width and are deactivated, so the layout closes the gaps.
            levelNumber[i].gameObject.SetActive(sprite != null);
        }
    }

    public void UpdateScale(float desiredScale)
    {
        rectTransform.localScale = Vector3.one * desiredScale;
        // The bar width scales with the unit's x size: size 1 at scale 1 gives 70, and size 2 at
        // scale 0.5 also gives 70.
        progressBar.SetWidth(70f * e.unit.data.size.x * desiredScale);
        container.transform.SetLocalY(e.unit.data.size.y * 15.9f * desiredScale);
    }
}
