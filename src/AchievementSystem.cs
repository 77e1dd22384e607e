/*
 * Turns achievement check requests into progress values and platform unlocks. Callers invoke the
 * static checkAchievement event with an AchievementID. While Initialize has registered
 * OnCheckAchievement, that handler reads the current level, quest, dungeon, spell, equipment or
 * royal-art count from the Entitas contexts and enqueues a mapped index with a percentage. It also
 * asks GalaxyManager to set the matching achievement once progress reaches its target. Update
 * drains the queue on each call and logs each entry with its stored percentage. Initialize must
 * run before any event is raised, because it fills the thresholds and contexts the handler reads;
 * TearDown detaches the handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Entitas;
using UnityEngine.Events;
using GameStates.Data;
using QuestSystem.Data;
using GameStates;
using QuestSystem;
using CatQuest;
using RalraRo;
using RalraRo.Core;
using UnityEngine.Assertions;
using Gardaro.NativePlugins;

public class AchievementSystem
{
    GameStateContext gameStateContext;
    QuestContext questContext;

    /// <summary>
    /// Static, so every instance shares one event, and invoking it reaches each handler currently
    /// registered on it.
    /// </summary>
    public static AchievementEvent checkAchievement = new AchievementEvent();

    /// <summary>
    /// Target for PawsTogether; the count compared with it includes the final quest, which is added
    /// on top of the main-quest entities.
    /// </summary>
    private int mainQuests = 21;

    private int levelI;
    private int levelII;
    private int levelIII;

    private int spellsCountI;
    private int spellsCountII;
    private int spellsCountIII;

    private int equipmentsCountI;
    private int equipmentsCountII;
    private int equipmentsCountIII;

    private int dungeonsCountI;
    private int dungeonsCountII;
    private int dungeonsCountIII;

    private int sideQuestsI;
    private int sideQuestsII;
    private int sideQuestsIII;

    private int royalArts;

    public bool enabled;

    private Queue achievementQueue = new Queue();
    private List<int> achievementList = new List<int>();
    /// <summary>
    /// Keyed by the index mapped through GetIndexXBOXONE, holding the latest percentage queued for
    /// it; a later value overwrites an earlier one.
    /// </summary>
    private Dictionary<int, uint> achievementDictionary = new Dictionary<int, uint>();

    /// <summary>
    /// Highest counts seen so far; they only grow, and the progress calls report them rather than
    /// the fresh count.
    /// </summary>
    private int currentSpellsCount;
    private int currentEquipmentsCount;
    private int currentMainQuestsCompleted;
    private int currentSideQuestsCompleted;
    private int currentDungeonsCleared;
    private int currentRoyalArtsUnlocked;

    private float timer;

    public void Initialize()
    {
        Debug.Log($"[GA_DEBUG]:AchievementSystem::Initialize() called");

        gameStateContext = Contexts.sharedInstance.gameState;
        questContext = Contexts.sharedInstance.quest;

        // Each group has three tier thresholds, but only the third tier's index (3, 6, 9, 13, 16)
        // maps to a platform slot in GetIndexXBOXONE.
        levelI = 10;
        levelII = 50;
        levelIII = 99;

        sideQuestsI = 7;
        sideQuestsII = 37;
        sideQuestsIII = 67;

        spellsCountI = 4;
        spellsCountII = 8;
        spellsCountIII = 12;

        equipmentsCountI = 34;
        equipmentsCountII = 67;
        equipmentsCountIII = 101;

        dungeonsCountI = 8;
        dungeonsCountII = 38;
        dungeonsCountIII = 73;

        royalArts = 3;

        achievementQueue.Clear();
        achievementList.Clear();
        achievementDictionary.Clear();

        checkAchievement.AddListener(OnCheckAchievement);

        // Zero here marks the side- and main-quest counters as not yet sampled, so the first
        // matching check adopts the live count as its baseline; the other counters start from the
        // current game state.
        currentSideQuestsCompleted = 0;
        currentMainQuestsCompleted = 0;
        currentSpellsCount = gameStateContext.spellsAttainedList.value.Count;
        currentEquipmentsCount = gameStateContext.equipmentList.value.Count;
        currentDungeonsCleared = gameStateContext.dungeonsCleared.value;
        currentRoyalArtsUnlocked = GetRoyalArtsUnlocked();

        enabled = true;
    }

    public void TearDown()
    {
        // The event is static, so without this removal it keeps calling this instance's handler
        // after the system is dropped.
        checkAchievement.RemoveListener(OnCheckAchievement);
        enabled = false;
    }

    private void OnCheckAchievement(AchievementID achievementID)
    {
        Debug.Log($"[GA_DEBUG]:AchievementSystem::OnCheckAchievement({achievementID.ToString()}) called");

        switch (achievementID)
        {
            case AchievementID.Kinghood:

                // Example: level 60 passes levelI and levelII and queues indices 1 and 2, which
                // GetIndexXBOXONE does not map, so nothing is stored; progress 60 of 99 stays
                // below the target.
                int currentLevel = gameStateContext.level.value;

                if (currentLevel >= levelI)
                {
                    AddAchievementToQueue(1, 100);
                }

                if (currentLevel >= levelII)
                {
                    AddAchievementToQueue(2, 100);
                }

                if (currentLevel >= levelIII)
                {
                    AddAchievementToQueue(3, 100);
                }

                // Mathf.Min caps the reported level at 99, the same value passed as max.
                SteamUpdateProgressStat(3, Mathf.Min(currentLevel, 99), 99);

                break;
            case AchievementID.DungeonMaster:

                int dungeonsCount = gameStateContext.dungeonsCleared.value;

                if (dungeonsCount >= dungeonsCountI)
                {
                    AddAchievementToQueue(4, 100);
                }

                if (dungeonsCount >= dungeonsCountII)
                {
                    AddAchievementToQueue(5, 100);
                }

                // Example: 20 dungeons against a recorded 10 misses tier III but is a rise, so 20
                // * 100 / 73 = 27 percent is queued for index 6 (integer division truncates); an
                // unchanged count queues nothing.
                if (dungeonsCount >= dungeonsCountIII)
                {
                    AddAchievementToQueue(6, 100);
                }
                else if (dungeonsCount > currentDungeonsCleared)
                {
                    AddAchievementToQueue(6, (uint)(dungeonsCount * 100 / dungeonsCountIII));
                }

                if (currentDungeonsCleared < dungeonsCount)
                    currentDungeonsCleared = dungeonsCount;

                SteamUpdateProgressStat(6, currentDungeonsCleared, dungeonsCountIII);

                break;
            case AchievementID.FurriendOfThePeople:

                int countSQ=0;

                // Counts side quests by scanning every entity with a QuestID and keeping the
                // completed ones whose ID is flagged as a side quest.
                foreach (QuestEntity sQuest in questContext.GetEntities(QuestMatcher.QuestID))
                {
                    if (sQuest.questID.value.isSideQuest && sQuest.isQuestCompleted)
                        countSQ++;
                }

                if (currentSideQuestsCompleted == 0)
                    currentSideQuestsCompleted = countSQ;

                if (countSQ >= sideQuestsI)
                {
                    AddAchievementToQueue(7, 100);
                }

                if (countSQ >= sideQuestsII)
                {
                    AddAchievementToQueue(8, 100);
                }

                if (countSQ >= sideQuestsIII)
                {
                    AddAchievementToQueue(9, 100);
                }
                else if (countSQ >= currentSideQuestsCompleted)
                {
                    // Unlike the dungeon, spell and equipment cases this test uses >=, so a repeat
                    // check with the same count queues again; example: 30 quests give 30 * 100 /
                    // 67 = 44 percent.
                    AddAchievementToQueue(9, (uint)(countSQ * 100 / sideQuestsIII));
                }

                if(currentSideQuestsCompleted<countSQ)
                    currentSideQuestsCompleted = countSQ;
                SteamUpdateProgressStat(9, currentSideQuestsCompleted, sideQuestsIII);

                break;
            case AchievementID.PawsTogether:

                int countQ=0;

                // Only entities carrying both QuestID and MainQuest are counted; the
                // isFinalQuestCompleted flag then adds one more.
                foreach (QuestEntity mainQuest in questContext.GetEntities(QuestMatcher.AllOf(QuestMatcher.QuestID, QuestMatcher.MainQuest)))
                {
                    if (mainQuest.isQuestCompleted)
                        countQ++;
                }

                if (Contexts.sharedInstance.quest.isFinalQuestCompleted)
                {
                    countQ++;
                }

                if (currentMainQuestsCompleted == 0)
                    currentMainQuestsCompleted = countQ;

                // Only an exact match with 21 gives 100 percent; otherwise the share is truncated,
                // e.g. 14 quests give 14 * 100 / 21 = 66.
                if (countQ == mainQuests)
                {
                    AddAchievementToQueue(10, 100);
                }
                else if (countQ >= currentMainQuestsCompleted)
                {
                    AddAchievementToQueue(10, (uint)(countQ * 100 / mainQuests));
                }
                if (currentMainQuestsCompleted < countQ)
                    currentMainQuestsCompleted = countQ;
                SteamUpdateProgressStat(10, currentMainQuestsCompleted, mainQuests);

                break;
            case AchievementID.ArcanePaws:

                // Example: with tiers 4, 8 and 12, going from 5 to 6 spells queues index 13 at 6 *
                // 100 / 12 = 50 percent; indices 11 and 12 have no mapping.
                int spellsCount = gameStateContext.spellsAttainedList.value.Count;

                spellsCount = gameStateContext.spellsAttainedList.value.Count;
                Debug.Log($"[GA_DEBUG]:  spellsCount={spellsCount.ToString()}");

                if (spellsCount >= spellsCountI)
                {
                    AddAchievementToQueue(11, 100);
                }

                if (spellsCount >= spellsCountII)
                {
                    AddAchievementToQueue(12, 100);
                }

                if (spellsCount >= spellsCountIII)
                {
                    AddAchievementToQueue(13, 100);
                }
                else if (spellsCount > currentSpellsCount)
                {
                    AddAchievementToQueue(13, (uint)(spellsCount * 100 / spellsCountIII));
                }

                if (currentSpellsCount < spellsCount)
                    currentSpellsCount = spellsCount;
                SteamUpdateProgressStat(13, currentSpellsCount, spellsCountIII);

                break;
            case AchievementID.FashionistaTails:

                // Example: 50 pieces rising above the stored count queue index 16 at 5000 / 101 =
                // 49 percent.
                int equipmentsCount = gameStateContext.equipmentList.value.Count;
                Debug.Log($"[GA_DEBUG]:  equipmentsCount={equipmentsCount.ToString()}");

                if (equipmentsCount >= equipmentsCountI)
                {
                    AddAchievementToQueue(14, 100);
                }

                if (equipmentsCount >= equipmentsCountII)
                {
                    AddAchievementToQueue(15, 100);
                }

                if (equipmentsCount >= equipmentsCountIII)
                {
                    AddAchievementToQueue(16, 100);
                }
                else if (equipmentsCount > currentEquipmentsCount)
                {
                    AddAchievementToQueue(16, (uint)(equipmentsCount * 100 / equipmentsCountIII));
                }

                if (currentEquipmentsCount < equipmentsCount)
                    currentEquipmentsCount = equipmentsCount;

                SteamUpdateProgressStat(16, currentEquipmentsCount, equipmentsCountIII);

                break;

            case AchievementID.TheLupusEmpire:

                // Unlocked outright on each check with no count, as is CatventureBegins;
                // SteamUnlockAchievement skips both the progress test and the debug-build
                // override.
                AddAchievementToQueue(17, 100);
                SteamUnlockAchievement(17);

                break;
            case AchievementID.CatventureBegins:

                AddAchievementToQueue(18, 100);
                SteamUnlockAchievement(18);
                break;
            case AchievementID.RoyalFur:

                // Example: two of the three flags set gives 2 * 100 / 3 = 66 percent, queued only
                // if it beats the stored count.
                int royalArtsUnlocked = GetRoyalArtsUnlocked();
                Debug.Log($"[GA_DEBUG]:  royalArtsUnlocked={royalArtsUnlocked.ToString()}");

                if (royalArtsUnlocked >= royalArts)
                {
                    AddAchievementToQueue(19, 100);
                }
                else if (royalArtsUnlocked > currentRoyalArtsUnlocked)
                {
                    AddAchievementToQueue(19, (uint)(royalArtsUnlocked * 100 / 3));
                }

                if (currentRoyalArtsUnlocked < royalArtsUnlocked)
                    currentRoyalArtsUnlocked = royalArtsUnlocked;

                SteamUpdateProgressStat(19, currentRoyalArtsUnlocked, 3);

                break;
        }
    }

    public void Update()
    {
        if (enabled)
        {
            // Drains every queued entry in one call; while disabled, entries stay queued until
            // enabled is set again.
            while (achievementQueue.Count>0)
            {
                UnlockAchievement();
            }
        }
    }

    private void AddAchievementToQueue(int index)
    {
        if (!achievementList.Contains(index))
        {
            Debug.Log($"[GA_DEBUG]:AchievementSystem::AddAchievementToQueue(index={index.ToString()}) called");

            achievementList.Add(index);
            achievementQueue.Enqueue(index);
        }
    }

    private void AddAchievementToQueue(int index, uint percent)
    {
        // Only indices listed in GetIndexXBOXONE get through; any other index, such as 1, 2, 4 or
        // 5, gives -1 and the call returns without queuing.
        index = GetIndexXBOXONE(index);

        if (index < 0)
            return;

        // The queue can hold the same index several times while the dictionary keeps one
        // percentage per index, so each dequeue reads the newest value rather than the one queued
        // with it.
        if (!achievementDictionary.ContainsKey(index))
        {
            achievementDictionary.Add(index, percent);

            achievementQueue.Enqueue(index);
        }
        else
        {
            achievementDictionary[index] = percent;
            achievementQueue.Enqueue(index);
        }
    }

    private void UnlockAchievement()
    {
        int index = (int)achievementQueue.Dequeue();
        // TryGetValue leaves procent at 0 if the index has no entry.
        achievementDictionary.TryGetValue(index, out uint procent);

        Debug.Log($"[GA_DEBUG]:AchievementSystem::UnlockAchievement(ps4-index={index.ToString()}, xbox-index={GetIndexXBOXONE(index)}, persent={procent.ToString()}) called");
    }

    private int GetIndexXBOXONE(int index)
    {
        // Maps the top-tier and one-off achievement indices 3, 6, 9, 10, 13, 16, 17, 18 and 19 to
        // slots 0 to 8 of the SteamAchievements list; -1 means no slot.
        int indexResult = -1;

        switch (index)
        {
            case 3:
                indexResult = 0;
                break;
            case 6:
                indexResult = 1;
                break;
            case 9:
                indexResult = 2;
                break;
            case 10:
                indexResult = 3;
                break;
            case 13:
                indexResult = 4;
                break;
            case 16:
                indexResult = 5;
                break;
            case 17:
                indexResult = 6;
                break;
            case 18:
                indexResult = 7;
                break;
            case 19:
                indexResult = 8;
                break;
        }
        return indexResult;
    }

    private int GetRoyalArtsUnlocked()
    {
        // Counts how many of the three royal-art flags RollAttack, WaterWalk and DashSlash are
        // set, giving 0 to 3.
        int royalArtsUnlocked = 0;

        if (Utils.HasRoyalArtsFlag(gameStateContext.royalArtsFlags.value, RoyalArtsFlags.RollAttack))
            royalArtsUnlocked++;

        if (Utils.HasRoyalArtsFlag(gameStateContext.royalArtsFlags.value, RoyalArtsFlags.WaterWalk))
            royalArtsUnlocked++;

        if (Utils.HasRoyalArtsFlag(gameStateContext.royalArtsFlags.value, RoyalArtsFlags.DashSlash))
            royalArtsUnlocked++;

        return royalArtsUnlocked;
    }

    private void SteamUpdateProgressStat(int index, int progress, int max)
    {
        index = GetIndexXBOXONE(index);

        if (index != -1)
        {
            string indexAPIName = NativePluginsSettings.Instance.GameServices.SteamAchievements[index].APIName;
            // In a debug build progress is raised to max, so any mapped call sets the achievement
            // when signed in.
            if (UnityEngine.Debug.isDebugBuild) { progress = max; }
            // The achievement is set only once progress reaches max and GalaxyManager reports a
            // signed-in user; otherwise nothing is sent.
            if (progress >= max && GalaxyManager.Instance.IsSignedIn(false))
            {
                GalaxyManager.Instance.StatsAndAchievements.SetAchievement(indexAPIName);
            }

        }
    }

    private void SteamUnlockAchievement(int index)
    {
        index = GetIndexXBOXONE(index);

        if (index != -1)
        {
            string indexAPIName = NativePluginsSettings.Instance.GameServices.SteamAchievements[index].APIName;
            if (GalaxyManager.Instance.IsSignedIn(false))
            {
                GalaxyManager.Instance.StatsAndAchievements.SetAchievement(indexAPIName);
            }
        }
    }

    private bool Waited(float seconds)
    {
        timer += Time.deltaTime;

        if (timer >= seconds)
        {
            timer = 0;
            return true;
        }
        return false;
    }
}
