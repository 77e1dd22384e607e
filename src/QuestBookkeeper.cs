/*
 * Follows whichever quest is current and listens on that quest's entity for its controller
 * starting or stopping. Each change re-checks whether the bookkeeper may appear. Showing it fades
 * in the child quest objects and turns on the interactable with enter and exit handlers. Hiding it
 * does the reverse. The PlayMaker FSM stays disabled and only runs while the interactable reports
 * something inside it.
 */
using CatQuest;
using CatQuest.Data;
using UnityEngine;

/// <summary>
/// Shows and hides the bookkeeper NPC and its quest objects depending on the state of the current quest.
/// </summary>
[RequireComponent(typeof(PlayMakerFSM), typeof(Interactable))]
public class QuestBookkeeper : MonoBehaviour, ICurrentQuestListener, IQuestControllerStartedListener, IQuestControllerStartedRemovedListener
{
    PlayMakerFSM fsm;
    Interactable interactable;
    QuestObject[] questObjects;
    QuestEntity questEntity;

    void Awake()
    {
        fsm = GetComponent<PlayMakerFSM>();
        // The FSM starts off and is switched on only by the trigger handlers.
        fsm.enabled = false;

        interactable = GetComponent<Interactable>();
        questObjects = gameObject.GetComponentsInChildren<QuestObject>(true);

        // The listener is registered first, and then the handler is called once by hand so the
        // state at load is applied without waiting for a change.
        Contexts.sharedInstance.gameState.currentQuestEntity.AddCurrentQuestListener(this);
        OnCurrentQuest(Contexts.sharedInstance.gameState.currentQuestEntity, Contexts.sharedInstance.gameState.currentQuestEntity.currentQuest.questID);
    }

    bool CanShow()
    {
        var questID = Contexts.sharedInstance.gameState.currentQuest.questID;

        // With no current quest, the bookkeeper stays hidden.
        if (questID != null)
        {
            // Hardcode logic: bookkeeper should not be active during the first main quest
            bool isTutorialQuest = questID.name.StartsWith("MainQuest_001", System.StringComparison.Ordinal);
            
            // The bookkeeper is shown only once the current quest's controller has started.
            bool isReady = Contexts.sharedInstance.quest.GetEntityWithQuestID(questID).isQuestControllerStarted;

            return !isTutorialQuest && isReady;
        }

        return false;
    }

    void UpdateBookkeeper()
    {
        if (CanShow())
        {
            // Both directions use a 0.3 second fade.
            Enable(0.3f);
        }
        else
        {
            Disable(0.3f);
        }
    }

    void Enable(float fadeInDuration)
    {
        // The trigger handlers are attached only while the bookkeeper is shown, so a hidden
        // bookkeeper cannot start its FSM.
        interactable.OnTriggerEnter.AddListener(interactable_OnTriggerEnter);
        interactable.OnTriggerExit.AddListener(interactable_OnTriggerExit);
        interactable.Activate();

        foreach (QuestObject qo in questObjects)
        {
            // A zero or negative duration uses the argument-free Show instead of a fade.
            if (fadeInDuration > 0)
            {
                qo.Show(1, fadeInDuration);
            }
            else
            {
                qo.Show();
            }
        }
    }

    void Disable(float fadeOutDuration)
    {
        interactable.OnTriggerEnter.RemoveListener(interactable_OnTriggerEnter);
        interactable.OnTriggerExit.RemoveListener(interactable_OnTriggerExit);
        interactable.Deactivate();

        foreach (QuestObject qo in questObjects)
        {
            // A zero or negative duration uses the argument-free Hide instead of a fade.
            if (fadeOutDuration > 0)
            {
                qo.Hide(1, fadeOutDuration);
            }
            else
            {
                qo.Hide();
            }
        }
    }

    #region state handling

    public void OnCurrentQuest(GameStateEntity entity, QuestID questID)
    {
        // The listeners are detached from the previous quest, so only the current quest's
        // controller state drives the bookkeeper.
        if (questEntity != null)
        {
            questEntity.RemoveQuestControllerStartedListener(this);
            questEntity.RemoveQuestControllerStartedRemovedListener(this);
        }

        if (questID != null)
        {
            questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(questID);
            questEntity.AddQuestControllerStartedListener(this);
            questEntity.AddQuestControllerStartedRemovedListener(this);
        }
        else
        {
            questEntity = null;
        }

        // Runs after switching quests, so showing or hiding reflects the new quest right away.
        UpdateBookkeeper();
    }

    void IQuestControllerStartedListener.OnQuestControllerStarted(QuestEntity entity)
    {
        UpdateBookkeeper();
    }

    void IQuestControllerStartedRemovedListener.OnQuestControllerStartedRemoved(QuestEntity entity)
    {
        UpdateBookkeeper();
    }

    #endregion

    #region fsm trigger

    void interactable_OnTriggerEnter(GameEntity triggeringEntity)
    {
        // The FSM runs while any entity remains inside the interactable, and the enter and exit
        // handlers use the same rule.
        fsm.enabled = interactable.triggeringEntities.Count > 0;
    }

    void interactable_OnTriggerExit(GameEntity triggeringEntity)
    {
        fsm.enabled = interactable.triggeringEntities.Count > 0;
    }

    #endregion
}
