/*
 * Places pooled world-space icons over portals, quest givers and quest bookkeepers and keeps them
 * in step with the current quest. Initialize stores the three arrays and builds each group's icons
 * into its own dictionary. It then subscribes to current-quest changes and calls OnCurrentQuest
 * once, so quest and bookkeeper icons start in the right state. TearDown destroys every icon,
 * empties the dictionaries and unsubscribes, so the two calls pair up. Minimap mode scales all
 * icons up and shows labels, and DisableMinimapMode returns them to unit scale with labels hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;

public class MetaIcons : MonoBehaviour, ICurrentQuestListener
{
    /// <summary>
    /// Keyed by the trigger object; a portal that gets no icon, or whose dungeon is cleared, has no
    /// entry.
    /// </summary>
    Dictionary<PortalTrigger, WorldUIMetaIconViewController> metaIcons = new Dictionary<PortalTrigger, WorldUIMetaIconViewController>();
    /// <summary>
    /// Keyed by quest ID, so two quest givers with the same ID make Dictionary.Add throw in
    /// EnableQuestMetaIcons.
    /// </summary>
    Dictionary<QuestID, WorldUIMetaIconViewController> questMetaIcons = new Dictionary<QuestID, WorldUIMetaIconViewController>();
    Dictionary<Transform, WorldUIMetaIconViewController> bookkeeperMetaIcons = new Dictionary<Transform, WorldUIMetaIconViewController>();
    
    GameStateContext gameStateContext;
    QuestContext questContext;

    PortalTrigger[] portalTriggers;
    QuestGiver[] questGivers;
    QuestBookkeeper[] bookkeepers;

    public void Initialize(PortalTrigger[] portalTriggers, QuestGiver[] questGivers, QuestBookkeeper[] bookkeepers)
    {
        gameStateContext = Contexts.sharedInstance.gameState;
        questContext = Contexts.sharedInstance.quest;

        this.portalTriggers = portalTriggers;
        this.questGivers    = questGivers;
        this.bookkeepers    = bookkeepers;

         // Portal Meta Icons
        EnablePortalMetaIcons();

        // Quest Meta Icons
        EnableQuestMetaIcons();

        // Bookkeeper Meta Icons
        EnableBookkeeperMetaIcons();

        // Update the meta icons when quests change
        gameStateContext.currentQuestEntity.AddCurrentQuestListener(this);
        // Called once directly, so icons reflect the quest already current before any change is
        // reported.
        OnCurrentQuest(Contexts.sharedInstance.gameState.currentQuestEntity, Contexts.sharedInstance.gameState.currentQuestEntity.currentQuest.questID);
    }

    public void TearDown()
    {
        // Portal Meta Icons
        DisablePortalMetaIcons();

        // Quest Meta Icons
        DisableQuestMetaIcons();

        // Bookkeeper Meta Icons
        DisableBookkeeperMetaIcons();

        // Stop updating the meta icons when quests change
        gameStateContext.currentQuestEntity.RemoveCurrentQuestListener(this, removeComponentWhenEmpty:true);

        gameStateContext    = null;
    }

    public void EnableMinimapMode()
    {
        StartCoroutine(ScaleMetaIcons());   
    }

    IEnumerator ScaleMetaIcons()
    {
        // The realtime wait elapses even when time scale is zero; after it every icon gets a
        // localScale of (2, 2, 2).
        yield return new WaitForSecondsRealtime(0.05f);
        _ScaleMetaIcons(2f);
    }

    void _ScaleMetaIcons(float scale)
    {
        // Enable / scale & notify portals
        foreach (var item in metaIcons)
        {
            item.Value.transform.localScale = Vector3.one * scale;
            item.Value.ShowText();
        }

        // Enable / scale & notify quests
        foreach (var item in questMetaIcons)
        {
               // Notify quests
            var mainQuestID = item.Key;
            var questIcon   = item.Value;
            // In minimap mode a quest label is shown only under the same rule UpdateQuestMetaIcons
            // uses to show the icon; otherwise the label is left unchanged.
            var isMainQuestBeingActivelyPursued = Contexts.sharedInstance.gameState.currentQuest.questID != null;
            var isQuestUnlocked              = QuestHelper.IsUnlocked(mainQuestID);
            var isQuestCompleted             = QuestHelper.IsCompleted(mainQuestID);
            if (!isMainQuestBeingActivelyPursued && isQuestUnlocked && !isQuestCompleted)
            {
                questIcon.ShowText();
            }

            questIcon.transform.localScale = Vector3.one * scale;
        }

        // Enable / Scale bookkeepers
        foreach (var item in bookkeeperMetaIcons)
        {
            item.Value.transform.localScale = Vector3.one * scale;
        }
    }

    /// <summary>
    /// Resets every icon to unit scale at once and hides portal and quest labels; bookkeeper icons
    /// have no label handling.
    /// </summary>
    public void DisableMinimapMode()
    {
        // Disable / scale & notify portals
        foreach (var item in metaIcons)
        {
            item.Value.transform.localScale = Vector3.one;
            item.Value.HideText();
        }

        // Disable / scale & notify quests
        foreach (var item in questMetaIcons)
        {
            item.Value.transform.localScale = Vector3.one;
            item.Value.HideText();
        }

        // Disable / Scale bookkeepers
        foreach (var item in bookkeeperMetaIcons)
        {
            item.Value.transform.localScale = Vector3.one;
        }
    }

    // --- Portals ---

    void EnablePortalMetaIcons()
    {
        foreach (var portalTrigger in portalTriggers)
        {
            var portalID = portalTrigger.portalID;
            var isPortalUnlocked = Contexts.sharedInstance.gameState.GetEntityWithPortalID(portalID).isObtained;
            var sceneType = ScriptingUtils.GetSceneTypeFromName(portalTrigger.destinationScene.sceneName);

            // An unvisited Kingsmarker destination gets a New icon; once unlocked it gets none,
            // and scene types other than those checked here never get an icon.
            if (sceneType == SceneType.Kingsmarker && !isPortalUnlocked)
            {
                var metaIcon = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<WorldUIMetaIconViewController>();
                metaIcon.transform.position = portalTrigger.transform.position;
                
                metaIcon.ShowIcon(MetaIconType.New);

                metaIcons.Add(portalTrigger, metaIcon);

                continue;
            }

            // Unit trigger is a dungeon and we need to notify 
            // that a chest or item can still be found
            //
            // Disable the dungeon icon entirely if all chests and items have been obtained
            if (sceneType == SceneType.Cave || sceneType == SceneType.Ruins || sceneType == SceneType.Tomb)
            {
                var metaIcon = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<WorldUIMetaIconViewController>();
                metaIcon.transform.position = portalTrigger.transform.position;
                
                var dungeonLevel      = portalTrigger.destinationScene.GetLevel();

                metaIcons.Add(portalTrigger, metaIcon);

                // A dungeon not yet unlocked is New; once unlocked it is InProgress while any
                // chest is unobtained or any listed spell is missing.
                if (!isPortalUnlocked)
                {
                    metaIcon.ShowIcon(MetaIconType.New);
                }
                else
                {
                    // TrueForAll returns true on an empty array, so an unlocked dungeon listing no
                    // chests and no spells counts as cleared and loses its icon.
                    var allChestsObtained = Array.TrueForAll(portalTrigger.destinationScene.chests, (TriggerID chestTriggerID) =>
                    {
                        return Contexts.sharedInstance.gameState.GetEntityWithChestID(chestTriggerID).isObtained;
                    });

                    var allSpellsObtained = Array.TrueForAll(portalTrigger.destinationScene.spells, (SpellData spellID) =>
                    {
                       return Contexts.sharedInstance.gameState.HasSpell(spellID);
                    });

                    if (!allChestsObtained || !allSpellsObtained)
                    {
                        metaIcon.ShowIcon(MetaIconType.InProgress);
                    }
                    else
                    {
                        // Dungeon has been cleared, remove the portal icon
                        metaIcons.Remove(portalTrigger);
                        // The icon was already added above, so it is removed from the dictionary
                        // before being destroyed, which keeps TearDown from destroying it again.
                        metaIcon.Destroy();
                    }
                }
            }
        }
    }

    void DisablePortalMetaIcons()
    {
        foreach (var item in metaIcons)
        {
            item.Value.Destroy();
        }
        metaIcons.Clear();
    }

    // --- Quests ---

    void EnableQuestMetaIcons()
    {
        foreach (var item in questGivers)
        {
            // Visibility and text are left to UpdateQuestMetaIcons, which Initialize triggers
            // right after.
            var questIcon = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<WorldUIMetaIconViewController>();
            questMetaIcons.Add(item.questID, questIcon);
            questIcon.transform.position = item.transform.position;
        }
    }

    void DisableQuestMetaIcons()
    {
        foreach (var item in questMetaIcons)
        {
            item.Value.Destroy();
        }

        questMetaIcons.Clear();
    }

    void UpdateQuestMetaIcons()
    {
        // Update main quest icons when quest is picked up
        foreach (var item in questMetaIcons)
        {
            var mainQuestID = item.Key;
            var questIcon = item.Value;
            var isMainQuestBeingActivelyPursued = Contexts.sharedInstance.gameState.currentQuest.questID != null;
            var isQuestUnlocked              = QuestHelper.IsUnlocked(mainQuestID);
            var isQuestCompleted             = QuestHelper.IsCompleted(mainQuestID);
            
            // Shows only when no quest is current and this quest is unlocked and not completed,
            // with the quest's level as text and a side or main quest icon; picking up any quest
            // hides every quest giver icon.
            if (!isMainQuestBeingActivelyPursued && isQuestUnlocked && !isQuestCompleted)
            {
                questIcon.SetText(mainQuestID.GetLevel().ToString());
                questIcon.ShowIcon(mainQuestID.isSideQuest ? MetaIconType.SideQuest : MetaIconType.MainQuest);
            }
            else
            {
                questIcon.HideText();
                questIcon.HideIcon();
            }
        }
    }

    // --- Bookkeepers ---

    void EnableBookkeeperMetaIcons()
    {
        foreach (var item in bookkeepers)
        {
            var questIcon = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<WorldUIMetaIconViewController>();
            bookkeeperMetaIcons.Add(item.transform, questIcon);
            questIcon.transform.position = item.transform.position;
            // Bookkeeper icons start hidden and appear only through UpdateBookkeeperMetaIcons.
            questIcon.HideIcon();
        }
    }

    void DisableBookkeeperMetaIcons()
    {
        foreach (var item in bookkeeperMetaIcons)
        {
            item.Value.Destroy();
        }

        bookkeeperMetaIcons.Clear();
    }

    void UpdateBookkeeperMetaIcons()
    {
        // Update bookkeeper icons when quest is picked up.
        // Show the bookkeeper icon while a started quest other than
        // the tutorial quest is being pursued.
        foreach (var item in bookkeeperMetaIcons)
        {
            var questIcon = item.Value;
            var isMainQuestBeingActivelyPursued = gameStateContext.currentQuest.questID != null;
            var isMainQuestInProgress = false;
            if (isMainQuestBeingActivelyPursued)
            {
                var questEntity = questContext.GetEntityWithQuestID(gameStateContext.currentQuest.questID);
                // The check is an ordinal prefix match, so any quest name beginning with that
                // prefix, even with a suffix after it, is excluded; the quest must also have its
                // controller started.
                isMainQuestInProgress = !gameStateContext.currentQuest.questID.name.StartsWith("MainQuest_001", StringComparison.Ordinal) && questEntity.isQuestControllerStarted;
            }
            
            if (isMainQuestBeingActivelyPursued && isMainQuestInProgress)
            {
                questIcon.ShowIcon(MetaIconType.BookKeeper);
            }
            else
            {
                questIcon.HideIcon();
            }
        }
    }

    /// <summary>
    /// Quest and bookkeeper icons are recomputed on every current-quest change; the arguments are
    /// unused, since both updates read the current quest from game state.
    /// </summary>
    public void OnCurrentQuest(GameStateEntity entity, QuestID questID)
    {
        UpdateQuestMetaIcons();
        UpdateBookkeeperMetaIcons();
    }
}
