/*
 * Shows or hides a quest's giver NPCs and objects, and runs its interaction FSM only while
 * something stands in its trigger. Initialize gathers the child spawners and quest objects. It
 * listens for the quest's controller-started flag being added or removed and for changes to the
 * game state's current and next quest, and applies the current values once. Each change
 * re-evaluates CanShow to spawn and show or despawn and hide with a 0.3 second fade, and rebuilds
 * the objective tracker. TearDown hides everything instantly and unregisters, so it needs
 * Initialize to have run first.
 */
using CatQuest.Data;
using Entitas;
using Entitas.Unity;
using UnityEngine;

[RequireComponent(typeof(PlayMakerFSM), typeof(Interactable))]
public class QuestGiver : MonoBehaviour, ICurrentQuestListener, INextQuestListener, IQuestControllerStartedListener, IQuestControllerStartedRemovedListener
{
    public QuestID questID;

    [SerializeField] 
    PlayMakerFSM fsm;

    [SerializeField] 
    Interactable interactable;

    NPCSpawner[] npcSpawners;
    QuestObject[] questObjects;
    TargetTrackerViewController tracker;

    QuestEntity questEntity;

    #region De-Delegator
    /// <summary>
    /// Cached so Initialize and TearDown hand the same delegate instances to the trigger events,
    /// without converting the method group again on each access.
    /// </summary>
    System.Action<GameEntity> _triggerEnterDelegate;
    System.Action<GameEntity> TriggerEnterDelegate {
        get {
            if (_triggerEnterDelegate == null) {
                _triggerEnterDelegate = interactable_OnTriggerEnter;
            }
            return _triggerEnterDelegate;
        }
    }
    System.Action<GameEntity> _triggerExitDelegate;
    System.Action<GameEntity> TriggerExitDelegate {
        get {
            if (_triggerExitDelegate == null) {
                _triggerExitDelegate = interactable_OnTriggerExit;
            }
            return _triggerExitDelegate;
        }
    }
    #endregion

    public void Initialize()
    {
        npcSpawners = gameObject.GetComponentsInChildren<NPCSpawner>(true);
        questObjects = gameObject.GetComponentsInChildren<QuestObject>(true);
        questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(questID);
        questEntity.AddQuestControllerStartedListener(this);
        questEntity.AddQuestControllerStartedRemovedListener(this);

        Contexts.sharedInstance.gameState.currentQuestEntity.AddCurrentQuestListener(this);
        // Called once directly so the giver reflects the game state at initialization, because the
        // listener reports only later changes.
        OnCurrentQuest(Contexts.sharedInstance.gameState.currentQuestEntity, Contexts.sharedInstance.gameState.currentQuestEntity.currentQuest.questID);

        Contexts.sharedInstance.gameState.nextQuestEntity.AddNextQuestListener(this);
        OnNextQuest(Contexts.sharedInstance.gameState.nextQuestEntity, Contexts.sharedInstance.gameState.nextQuestEntity.nextQuest.questID);

        // The FSM stays off until an entity enters the trigger.
        fsm.enabled = false;
        interactable.OnTriggerEnter.AddListener(TriggerEnterDelegate, false);
        interactable.OnTriggerExit.AddListener(TriggerExitDelegate, false);
    }

    public void TearDown()
    {
        // A zero duration hides objects and despawns NPCs with no fade.
        Disable(0);

        questEntity.RemoveQuestControllerStartedListener(this, false);
        questEntity.RemoveQuestControllerStartedRemovedListener(this, false);
        questEntity = null;

        Contexts.sharedInstance.gameState.currentQuestEntity.RemoveCurrentQuestListener(this, false);
        Contexts.sharedInstance.gameState.nextQuestEntity.RemoveNextQuestListener(this, false);

        fsm.enabled = false;
        interactable.OnTriggerEnter.RemoveListener(TriggerEnterDelegate);
        interactable.OnTriggerExit.RemoveListener(TriggerExitDelegate);
    }

    #region Events
    void interactable_OnTriggerEnter(GameEntity triggeringEntity)
    {
        // Recomputed from the remaining count on both enter and exit, so with two entities inside,
        // one leaving keeps the FSM running.
        fsm.enabled = interactable.triggeringEntities.Count > 0;
    }

    void interactable_OnTriggerExit(GameEntity triggeringEntity)
    {
        fsm.enabled = interactable.triggeringEntities.Count > 0;
    }

    void IQuestControllerStartedListener.OnQuestControllerStarted(QuestEntity entity)
    {
        UpdateQuestGiver(0.3f);
    }

    void IQuestControllerStartedRemovedListener.OnQuestControllerStartedRemoved(QuestEntity entity)
    {
        UpdateQuestGiver(0.3f);
    }

    void UpdateQuestGiver(float duration)
    {
        if(CanShow())
        {
            Enable(duration);
        }
        else
        {
            Disable(duration);
        }
    }

    /// <summary>
    /// Shown when the quest has started but its controller isn't running; otherwise shown only when
    /// no quest is current, the prerequisites are met and the quest isn't completed, so while its
    /// controller runs the first test fails and the startable test decides.
    /// </summary>
    bool CanShow()
    {
        var isStarted = questEntity.isQuestStarted;
        var isControllerStarted = questEntity.isQuestControllerStarted;

        if(isStarted && !isControllerStarted)
            return true;

        var isCurrentQuestNull = Contexts.sharedInstance.gameState.currentQuest.questID == null;
        var isQuestUnlocked = QuestHelper.IsUnlocked(questID);
        var isQuestCompleted = QuestHelper.IsCompleted(questID);

        var isStartable = isCurrentQuestNull && isQuestUnlocked && !isQuestCompleted;

        return isStartable;
    }

    void Enable(float fadeInDuration)
    {
        interactable.Activate();

        for(int i = 0; i < npcSpawners.Length; i++)
            npcSpawners[i].Spawn(fadeInDuration);

        for(int i = 0; i < questObjects.Length; i++)
        {
            // A positive duration makes a single fade to full alpha over that time; zero shows
            // instantly.
            if(fadeInDuration > 0)
                questObjects[i].Show(1, fadeInDuration);
            else
                questObjects[i].Show();
        }
    }

    void Disable(float fadeOutDuration)
    {
        interactable.Deactivate();

        for(int i = 0; i < npcSpawners.Length; i++)
            npcSpawners[i].Despawn(fadeOutDuration);

        for(int i = 0; i < questObjects.Length; i++)
        {
            // A positive duration makes a single fade to zero alpha, after which the object
            // deactivates; zero hides instantly.
            if(fadeOutDuration > 0)
                questObjects[i].Hide(1, fadeOutDuration);
            else
                questObjects[i].Hide();
        }
    }

    public void OnCurrentQuest(GameStateEntity entity, CatQuest.Data.QuestID questID)
    {
        UpdateQuestGiver(0.3f);
        UpdateQuestTracker();
    }

    public void OnNextQuest(GameStateEntity entity, CatQuest.Data.QuestID questID)
    {
        UpdateQuestTracker();
    }

    void UpdateQuestTracker()
    {
        // The tracker is rebuilt from scratch on every change: the old one is always destroyed and
        // a new one is made only if still wanted.
        if(tracker != null)
        {
            tracker.Destroy();
            tracker = null;
        }

        var isCurrentQuestNull = Contexts.sharedInstance.gameState.currentQuest.questID == null;
        var isNextQuest = Contexts.sharedInstance.gameState.nextQuest.questID == questID;

        // Tracks this giver only when no quest is current and its quest is the next quest, except
        // for the quest named MainQuest_021 once the final-quest flag is set.
        if(isCurrentQuestNull && isNextQuest)
        {
            var isFinalQuest = Contexts.sharedInstance.quest.isFinalQuestCompleted && questID.name.Equals("MainQuest_021", System.StringComparison.Ordinal);

            if(!isFinalQuest)
            {
                tracker = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<TargetTrackerViewController>();
                // Passes true as the hideInView argument.
                tracker.InitializeWithMovingTarget(TargetTrackerViewController.TrackerType.Objective, this.transform, 100, true);
            }
        }
    }

    void OnEnable()
    {
        // The tracker's visibility follows this component's enabled state.
        if(tracker != null)
            tracker.TurnOn(true);
    }
    
    void OnDisable()
    {
        if(tracker != null)
            tracker.TurnOn(false);
    }
    #endregion
}
