/*
 * Runs one quest's PlayMaker FSM and mirrors its progress into the quest entity's state: the name
 * of the current state, plus a history of the states active before it. Awake turns the FSM off and
 * keeps its authored start state. LoadQuestController replays Load on the actions of each history
 * state and points the start state at the saved current one, so enabling the FSM resumes there.
 * StartQuestController subscribes to state changes and enables the FSM, and QuestStateChanged then
 * records each transition. EndQuestController stops and resets the FSM and ends the actions of the
 * current state and then the history. Enabling and disabling the component resumes or pauses the
 * actions and toggles the objective trackers.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using DG.Tweening;
using System.Reflection;
using CatQuest.Data;
using CQ2.Scripting.PlayMakerActions;
using UnityEngine;

[Quest]
[RequireComponent(typeof(PlayMakerFSM))]
public class QuestController : MonoBehaviour
{
    public QuestID questID;
    public PlayMakerFSM fsm;

    /// <summary>
    /// Set in StartQuestController and cleared in EndQuestController, so null means the controller
    /// is not running; the pause, resume and state-change handlers read it without a null check.
    /// </summary>
    QuestEntity questEntity;
    /// <summary>
    /// Captured in Awake, before LoadQuestController overwrites StartState with a saved state, so
    /// ResetQuestController can restore the authored start.
    /// </summary>
    string cachedStartState;
    /// <summary>
    /// Keyed by target transform, so tracking the same transform twice returns the existing tracker
    /// rather than a second one.
    /// </summary>
    Dictionary<Transform, TargetTrackerViewController> trackers = new Dictionary<Transform, TargetTrackerViewController>();

    void Awake()
    {
        // Kept off until StartQuestController has loaded any saved state and subscribed to
        // StateChanged.
        fsm.enabled = false;
        cachedStartState = fsm.Fsm.StartState;
    }

    void OnDestroy()
    {
    }

#region Loading the Quest Controller
    public void LoadQuestController()
    {
        Debug.LogFormat("LoadQuestController {0}", questID.name);
        var e = Contexts.sharedInstance.quest.GetEntityWithQuestID(questID);

        // Entities without a quest state skip restoring both state and music.
        if(e.hasQuestState)
        {
            // An empty current state means a fresh quest: record the FSM's start state as current
            // and drop any stale history.
            if(string.IsNullOrEmpty(e.questState.current))
            {
                e.questState.current = fsm.Fsm.StartState;
                e.questState.history.Clear();
            }
            else
            {
                // Replays Load on each past state in the order it was visited, then starts from
                // the saved state; for example, history [A, B] and current C loads A and then B,
                // and the FSM starts in C when enabled.
                var history = e.questState.history;
                for(int i = 0; i < history.Count; i++)
                    LoadState(fsm.Fsm.GetState(history[i]));

                fsm.Fsm.StartState = e.questState.current;
            }

            LoadQuestMusic();
        }
    }

    public void LoadQuestMusic()
    {
        Debug.LogFormat("LoadQuestMusic {0}", questID.name);
        var e = Contexts.sharedInstance.quest.GetEntityWithQuestID(questID);
        // After the loop this holds the bgm of the last FXPlayBGM action found while walking
        // history in order, so later states override earlier ones; if there is none, no BGM is
        // created.
        SoundData songData = null;

        if(e.hasQuestState)
        {
            var history = e.questState.history;
            for(int i = 0; i < history.Count; i++)
                LoadStateMusic(fsm.Fsm.GetState(history[i]), ref songData);
        }

        if(songData != null)
            Contexts.sharedInstance.audio.CreateBGM(songData, 10);
    }
#endregion

#region Starting and Ending
    public void StartQuestController()
    {
        // Subscribed before the FSM is enabled, so the state entered on enabling is also recorded.
        fsm.Fsm.StateChanged += QuestStateChanged;

        questEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(questID);
        questEntity.isQuestControllerStarted = true;

        // Only sub-quests restore their saved state here, before the FSM is switched on.
        if(questEntity.isSubQuest)
            LoadQuestController();
        
        fsm.enabled = true;
    }

    public void SetFsmEnabled(bool enabled)
    {
        fsm.enabled = enabled;
    }

    public void EndQuestController()
    {
        // Makes a second call harmless, because the first call clears questEntity.
        if(questEntity == null)
        {
            Debug.LogFormat("Questcontroller::EndQuestController {0} is already ended.", questID.name);
            return;
        }

        Debug.LogFormat("EndQuestController {0}", questID.name);
        // Unhooked and disabled first, so the reset below cannot change the recorded current state
        // and history through QuestStateChanged.
        fsm.Fsm.StateChanged -= QuestStateChanged;
        fsm.enabled = false;

        ResetQuestController();
        // Ends actions newest first: the current state, then the history from last to first, which
        // is the reverse of the order they were entered.
        EndState(fsm.Fsm.GetState(questEntity.questState.current));

        Debug.LogFormat("EndQuestController history {0}", questEntity.questState.history.Count);
        var history = questEntity.questState.history;

        for(int i = history.Count - 1; i >= 0; i--)
        {
            EndState(fsm.Fsm.GetState(history[i]));
        }

        // Clearing questEntity marks the controller as ended for later EndQuestController,
        // OnEnable and OnDisable calls.
        questEntity.isQuestControllerStarted = false;
        questEntity = null;

        Debug.Log("EndQuestController ended");
    }

    void ResetQuestController()
    {
        Debug.Log("ResetQuestController");

        fsm.Fsm.RestartOnEnable = true;
        fsm.Fsm.Stop();
        fsm.Fsm.RestartOnEnable = false;

        // Clears the FSM's private previousActiveState field by reflection, so the next start has
        // no previous state and QuestStateChanged takes its first-entry branch instead of pushing
        // to history.
        fsm.Fsm.GetType().GetField("previousActiveState", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(fsm.Fsm, null);
        // Undoes the StartState override made by LoadQuestController.
        fsm.Fsm.StartState = cachedStartState;
    }
#endregion

#region State Events
    /// <summary>
    /// Calls Load on every CQFsmStateAction in declaration order, whether or not it was entered;
    /// other action types are skipped.
    /// </summary>
    void LoadState(FsmState state)
    {
        for(int i = 0; i < state.Actions.Length; i++)
        {
            CQFsmStateAction action = state.Actions[i] as CQFsmStateAction;
            if(action != null)
                action.Load();
        }
    }

    void LoadStateMusic(FsmState state, ref SoundData lastPlayedBGM)
    {
        for(int i = 0; i < state.Actions.Length; i++)
        {
            FXPlayBGM action = state.Actions[i] as FXPlayBGM;
            if(action != null)
                lastPlayedBGM = action.bgm;
        }
    }

    /// <summary>
    /// Walks the actions in reverse and ends only those that report Entered, mirroring PauseState;
    /// ResumeState walks forward.
    /// </summary>
    void EndState(FsmState state)
    {
        for(int i = state.Actions.Length - 1; i >= 0; i--)
        {
            CQFsmStateAction action = state.Actions[i] as CQFsmStateAction;
            if(action != null && action.Entered)
                action.End();
        }
    }

    /// <summary>
    /// Unlike End, Pause and Resume, Cancel is sent to every CQFsmStateAction, entered or not.
    /// </summary>
    void CancelState(FsmState state)
    {
        for(int i = 0; i < state.Actions.Length; i++)
        {
            CQFsmStateAction action = state.Actions[i] as CQFsmStateAction;
            if(action != null)
                action.Cancel();
        }
    }

    void PauseState(FsmState state)
    {
        for(int i = state.Actions.Length - 1; i >= 0; i--)
        {
            CQFsmStateAction action = state.Actions[i] as CQFsmStateAction;
            if(action != null && action.Entered)
                action.Pause();
        }
    }

    void ResumeState(FsmState state)
    {
        for(int i = 0; i < state.Actions.Length; i++)
        {
            CQFsmStateAction action = state.Actions[i] as CQFsmStateAction;
            if(action != null && action.Entered)
                action.Resume();
        }
    }
#endregion

#region Pause and Resume
    /// <summary>
    /// Pauses the current state first and then the history newest first; ResumeQuestController runs
    /// the exact reverse order.
    /// </summary>
    void PauseQuestController()
    {
        PauseState(fsm.Fsm.GetState(questEntity.questState.current));

        var history = questEntity.questState.history;
        for(int i = history.Count - 1; i >= 0; i--)
            PauseState(fsm.Fsm.GetState(history[i]));
    }

    void ResumeQuestController()
    {
        var history = questEntity.questState.history;
        for(int i = 0; i < history.Count; i++)
            ResumeState(fsm.Fsm.GetState(history[i]));

        ResumeState(fsm.Fsm.GetState(questEntity.questState.current));
    }
#endregion

#region Events
    void OnEnable()
    {
        Contexts.sharedInstance.quest.GetEntityWithQuestID(questID);

        foreach(var p in trackers)
            p.Value.TurnOn(true);

        // Resumes only while the FSM is enabled, which is from StartQuestController until
        // EndQuestController or SetFsmEnabled(false).
        if(fsm.enabled)
            ResumeQuestController();
    }

    void OnDisable()
    {
        // During application quit, the tracker and state handling below is skipped.
        if(Bootstrap.IsQuitting)
            return;
        
        foreach(var p in trackers)
            p.Value.TurnOn(false);

        // Sub-quests cancel the actions of the FSM's active state and of every history state, and
        // are then paused like any running quest.
        if(questEntity != null && questEntity.isSubQuest && fsm.enabled)
        {
            CancelState(fsm.Fsm.ActiveState);
            foreach(var h in questEntity.questState.history)
                CancelState(fsm.Fsm.GetState(h));
        }

        if(questEntity != null && fsm.enabled)
        {
            PauseQuestController();
        }
    }

    void QuestStateChanged(FsmState state)
    {
        // The first state entered after a start or reset has no previous state, so it only sets
        // current; later transitions push the old current into history, so current A moving to B
        // gives history [..., A] and current B.
        if(fsm.Fsm.PreviousActiveState != null)
        {
            questEntity.questState.history.Add(questEntity.questState.current);
            questEntity.questState.current = fsm.Fsm.ActiveState.Name;
        }
        else
        {
            questEntity.questState.current = fsm.Fsm.ActiveState.Name;
        }
    }
#endregion

#region PlayMaker Actions
    public TargetTrackerViewController TrackObjective(Transform transform, bool hideInView = false)
    {
        TargetTrackerViewController tracker;
        if(!trackers.TryGetValue(transform, out tracker))
        {
            // A new tracker comes from the pool only when this transform has none yet.
            tracker = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<TargetTrackerViewController>();
            trackers.Add(transform, tracker);
            tracker.InitializeWithMovingTarget(TargetTrackerViewController.TrackerType.Objective, transform, 100, hideInView);
        }
        return tracker;
    }

    public void UntrackObjective(Transform transform)
    {
        TargetTrackerViewController tracker;
        // Untracking a transform that was never tracked does nothing.
        if(trackers.TryGetValue(transform, out tracker))
        {
            trackers.Remove(transform);
            tracker.Destroy();
        }
    }
#endregion

    public void ManualUpdate()
    {
    }
}
