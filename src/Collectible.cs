/*
 * A pooled gold or exp orb. Touching a collector-layer collider disables its own collider, plays
 * the pickup animation and sound, and raises amount by the two characters' combined passive bonus.
 * ExecuteCollection then turns the amount into a pickup entity that keeps a reference to this
 * object, and raises OnCollect. The pool hooks reset the collider and idle animation, and
 * UpdateSkin picks sprites for the environment at a given position.
 */
using CatQuest.Data;
using CQ2;
using DG.Tweening;
using Gardaro.Core;
using UnityEngine;
using UnityEngine.Rendering;
using CatQuest;

[RequireComponent(typeof(Collider2D))]
public class Collectible : PoolableMonoBehaviour
{
    public Sigtrap.Relays.Relay OnCollect = new Sigtrap.Relays.Relay();

    public enum CollectibleType
    {
        GOLD,
        EXP
    }

    public CollectibleType type;
    public bool randomAmount;
    public int amountMin;
    public int amountMax;
    public int amount;

    Collider2D cachedCollider;
    [SerializeField] private SortingGroup sortingGroup;
    [SerializeField] private Animation animation;
    [SerializeField] private SkinnedCollectibleGold skinnedCollectibleGold;
    [SerializeField] private SkinnedCollectibleExp skinnedCollectibleExp;

    void Awake()
    {
        cachedCollider = GetComponent<CircleCollider2D>();

        if(randomAmount) {
            // Integer Random.Range excludes amountMax, so 1 and 5 give 1 to 4; this runs once at
            // Awake, not on each reuse from the pool.
            amount = Random.Range(amountMin, amountMax);
        }

        UpdateSorting();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.layer == Constants.Layer.Collector) {
            // Disabled at once so one orb is counted only once even if more collisions follow.
            cachedCollider.enabled = false;
            var catEntity = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(PlayerCharacter.Cat);
            var dogEntity = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(PlayerCharacter.Dog);

            switch(type) {
                case CollectibleType.GOLD:
                    {
                        // The Cat and Dog gold bonuses are added together, so both character
                        // entities are looked up.
                        int goldStat = catEntity.passiveStats.goldIncrease.Value + dogEntity.passiveStats.goldIncrease.Value;

                        // Animates even off screen so the pickup animation plays through.
                        animation.cullingType = AnimationCullingType.AlwaysAnimate;
                        animation.Play("gold_collect", PlayMode.StopAll);
                        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.goldPickUp);

                        // Percentage bonus rounded up: amount 5 with a bonus of 30 gives ceil(6.5)
                        // = 7.
                        amount = Mathf.CeilToInt(amount * (1.0f + (float)goldStat / 100));

                        break;
                    }
                case CollectibleType.EXP:
                    {
                        int expStat = catEntity.passiveStats.expIncrease.Value + dogEntity.passiveStats.expIncrease.Value;

                        animation.cullingType = AnimationCullingType.AlwaysAnimate;
                        animation.Play("exp_collect", PlayMode.StopAll);
                        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.expPickUp);

                        amount = Mathf.CeilToInt(amount * (1.0f + (float)expStat / 100));

                        break;
                    }
            }
        }
    }

    public void ExecuteCollection()
    {
        GameEntity e = null;

        switch(type) {
            case CollectibleType.GOLD:
                e = Contexts.sharedInstance.game.GoldDropPickup(amount, transform.position);
                break;
            case CollectibleType.EXP:
                e = Contexts.sharedInstance.game.ExpDropPickup(amount, transform.position);
                break;
        }

        // Attaches this view to the new pickup entity before listeners such as CollectibleSpawner
        // hear OnCollect.
        e.AddCollectibleObject(this);

        OnCollect.Dispatch();
    }

    public void UpdateSorting()
    {
        // Order follows y through Formula.GetSortingOrder, so call again after moving the orb.
        sortingGroup.sortingOrder = Formula.GetSortingOrder(transform.position.y);
    }

    public void EndOfMovementCallBack()
    {
        // Re-enables pickup; the pool hooks leave the collider off until this is called.
        cachedCollider.enabled = true;
    }

    #region PoolableMonoBehaviour

    protected internal override void OnCreateInstance()
    {
        cachedCollider.enabled = false;
    }

    protected internal override void OnGetInstance()
    {
        if(type == CollectibleType.GOLD) {
            // The idle animation is culled off screen, unlike the pickup animation.
            this.animation.cullingType = AnimationCullingType.BasedOnRenderers;
            animation.Play("gold", PlayMode.StopAll);
        }
        else if(type == CollectibleType.EXP) {
            this.animation.cullingType = AnimationCullingType.BasedOnRenderers;
            animation.Play("exp", PlayMode.StopAll);
        }
    }

    protected internal override void OnReturnInstance()
    {
        cachedCollider.enabled = false;
        animation.Stop();
        // Kills any tween on the transform so a returned orb stops moving.
        transform.DOKill();
    }

    #endregion PoolableMonoBehaviour

    #region Skinning

    SkinData GetEnvironmentSpecificGoldSkin(Vector3 position)
    {
        // Only overworld scenes use position-based Grassland or Desert skins; any other scene or
        // environment gets the dungeon skin.
        if(ScriptingUtils.GetCurrentSceneType() == SceneType.Overworld) {
            switch(ScriptingUtils.GetEnvironment(position)) {
                case Environment.Grassland:
                    return Contexts.sharedInstance.config.gameConfig.value.skins.grasslandGold;
                case Environment.Desert:
                    return Contexts.sharedInstance.config.gameConfig.value.skins.desertGold;
            }
        }

        return Contexts.sharedInstance.config.gameConfig.value.skins.dungeonGold;
    }

    SkinData GetEnvironmentSpecificExpSkin(Vector3 position)
    {
        if(ScriptingUtils.GetCurrentSceneType() == SceneType.Overworld) {
            switch(ScriptingUtils.GetEnvironment(position)) {
                case Environment.Grassland:
                    return Contexts.sharedInstance.config.gameConfig.value.skins.grasslandExp;
                case Environment.Desert:
                    return Contexts.sharedInstance.config.gameConfig.value.skins.desertExp;
            }
        }

        return Contexts.sharedInstance.config.gameConfig.value.skins.dungeonExp;
    }

    bool IsGold()
    {
        return type == CollectibleType.GOLD;
    }

    bool IsExp()
    {
        return type == CollectibleType.EXP;
    }

    public void UpdateSkin(Vector3 position)
    {
        // Only the skin component matching the type is set.
        if(IsGold()) {
            skinnedCollectibleGold.SetSkin(GetEnvironmentSpecificGoldSkin(position));
        }
        if(IsExp()) {
            skinnedCollectibleExp.SetSkin(GetEnvironmentSpecificExpSkin(position));
        }
    }

    #endregion Skinning
}
