/*
 * Applies quest commands and ticks running quest controllers. ProcessQuestCommandSystem reacts
 * when a QuestCommand appears on a quest entity that has a quest id. It applies Start, Complete or
 * Abandon to the quest flags and the current quest, starts or ends controllers, saves, and removes
 * the command. UpdateQuestControllerSystem calls ManualUpdate each frame on every started quest
 * that has a controller, so a Start command is what brings a controller into the per-frame loop.
 */
using System;
using System.Collections.Generic;
using DG.DeExtensions;
using Entitas;

public class ProcessQuestCommandSystem : ReactiveSystem<QuestEntity>
{
    private Contexts contexts;
    
    public ProcessQuestCommandSystem(Contexts contexts) : base(contexts.quest)
    {
        this.contexts = contexts;
    }

    protected override void Execute(List<QuestEntity> entities)
    {
        foreach (var e in entities)
        {
            switch (e.questCommand.value)
            {
                case QuestCommand.Start:
                    contexts.gameState.ReplaceCurrentQuest(e.questID.value);
                    e.isQuestStarted = true;
                    e.isQuestCompleted = false;
                    StartQuestController(e);
                    // SaveGame receives true only for quests whose asset name starts with
                    // MainQuest_001, compared ordinally.
                    contexts.gameState.SaveGame(e.questID.value.name.StartsWith("MainQuest_001", StringComparison.Ordinal));
                    break;
                
                case QuestCommand.Complete:
                    e.isQuestStarted = false;
                    e.isQuestCompleted = true;
                    
                    // A sub-quest only ends its controllers and loses its sub-quest mark. Undo
                    // clearing, rewards, the current-quest change and saving are skipped for it.
                    if (e.isSubQuest)
                    {
                        EndQuestController(e);
                        e.isSubQuest = false;
                    }
                    else
                    {
                        // Undo history is cleared here, so a later Abandon's RevertAll cannot roll
                        // back changes made during this quest.
                        GameStateUndo.Clear();
                        EndQuestController(e);
                    
                        contexts.gameState.ReplaceCurrentQuest(null);
                        var quest = e.questID.value;
                        if (quest.isMainQuest)
                        {
                            contexts.gameState.ReplaceNextQuest(e.questID.value.nextQuest);
                            
                            UnityEngine.Debug.Log($"[GA_DEBUG]: Main Quest Complete: {e.questID.value.title}");
                            
                            if (e.questID.value.name.StartsWith("MainQuest_001", StringComparison.Ordinal))
                                AchievementSystem.checkAchievement.Invoke(AchievementID.CatventureBegins);
                                
                            AchievementSystem.checkAchievement.Invoke(AchievementID.PawsTogether);
                        }
                        if (quest.isSideQuest)
                        {
                            UnityEngine.Debug.Log($"[GA_DEBUG]: Side Quest Complete: {e.questID.value.title}");
                            AchievementSystem.checkAchievement.Invoke(AchievementID.FurriendOfThePeople);
                        }

                        float expFactor = 1f;
                        
                        // The experience factor applies only in a mew game with the LevelOne flag.
                        // Otherwise it stays 1.
                        if (contexts.gameState.isMewGame && contexts.gameState.mewGameFlags.value.HasFlag(MewGameFlags.LevelOne))
                        {
                            expFactor = contexts.config.gameConfig.value.mewGameSettings.expFactor;
                        }
                        
                        // The cast truncates: a reward of 101 with a factor of 0.5 gives 50.
                        int exp = (int) (quest.GetExpReward() * expFactor);
                        contexts.gameState.ReplaceExperience(contexts.gameState.experience.value.AddEnsureMaxValue(exp));
                        contexts.gameState.ReplaceGold(contexts.gameState.gold.value.AddEnsureMaxValue(quest.GetGoldReward()));
                    
                        contexts.gameState.SaveGame();
                    }
                    break;
                
                case QuestCommand.Abandon:
                    // Every change held by GameStateUndo is rolled back, then the record is
                    // emptied.
                    GameStateUndo.RevertAll();
                    GameStateUndo.Clear();
                    
                    e.isQuestStarted = false;
                    e.isQuestCompleted = false;
                    
                    EndQuestController(e);
                    contexts.gameState.ReplaceCurrentQuest(null);
                    contexts.gameState.SaveGame();
                    break;
            }
            
            // The command is removed after every case, including unmatched values, so the
            // collector picks up the next command added to this entity.
            e.RemoveQuestCommand();
        }
    }

    /// <summary>
    /// Entities that lost their quest id before execution are skipped, and their command component
    /// stays in place.
    /// </summary>
    protected override bool Filter(QuestEntity entity)
    {
        return entity.hasQuestID;
    }
    
    protected override ICollector<QuestEntity> GetTrigger(IContext<QuestEntity> context)
    {
        return context.CreateCollector(QuestMatcher.QuestCommand);
    }

    private void StartQuestController(QuestEntity e)
    {
        if (!e.hasQuestController)
            return;
        e.questController.value.LoadQuestController();
        e.questController.value.StartQuestController();
    }

    private void EndQuestController(QuestEntity e)
    {
        // Sub-quests, found by a QuestParent that matches this quest id, end before the parent.
        // Each one has its state cleared even if it has no controller.
        var subquests = Contexts.sharedInstance.quest.GetEntitiesWithQuestParent(e.questID.value);

        foreach (QuestEntity q in subquests)
        {
            if(q.hasQuestController)
                q.questController.value.EndQuestController();
            
            ClearQuestState(q);
        }
        
        if(e.hasQuestController)
            e.questController.value.EndQuestController();
        
        ClearQuestState(e);
    }
    
    private void ClearQuestState(QuestEntity e)
    {
        e.questState.current = null;
        e.questState.history.Clear();
    }
}

public class UpdateQuestControllerSystem : IExecuteSystem
{
    private QuestContext questContext;
    private IGroup<QuestEntity> group;

    public UpdateQuestControllerSystem(Contexts contexts)
    {
        questContext = contexts.quest;
        // The group needs both a controller and the started flag, so Complete and Abandon drop a
        // quest from the per-frame updates.
        group = questContext.GetGroup(QuestMatcher.AllOf(QuestMatcher.QuestController, QuestMatcher.QuestStarted));
    }

    public void Execute()
    {
        foreach (var e in group)
            e.questController.value.ManualUpdate();
    }
}
