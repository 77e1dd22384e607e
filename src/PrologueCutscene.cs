using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.Video;
using UnityEngine.Serialization;

public class PrologueCutscene : MonoBehaviour, ITransitionEnterEndedListener
{
    [Header("[ Cutscene ]")]
    [SerializeField] CatQuest.Data.SoundData bgm;
    
    [Header("[ Title ]")]
    [SerializeField] CatQuest.Data.SceneData titleSceneData;
    [SerializeField] CatQuest.Data.CameraTransitionData titleTransitionData;

    [SerializeField] CutsceneAnimationEventHandler cutsceneAnimationEventHandler;
    
    bool started;
    bool ended;
    
    void OnEnable()
    {
        Contexts.sharedInstance.audio.CreateBGM(this.bgm);
        Contexts.sharedInstance.audio.isSuppressBGM = true;
        cutsceneAnimationEventHandler.OnCutsceneEnd += () =>
        {
            if (!ended)
            {
                End();
            }
        };
        cutsceneAnimationEventHandler.OnStopBGM += () =>
        {
            Contexts.sharedInstance.audio.StopBGM(0.5f);
        };
        
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionEnterEndedListener(this);
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);
    }

    void Update()
    {
        if (!started) return;
        if (!ended)
        {
            if (Input.GetMouseButtonDown(0) || IsSkipButtonDown())
            {
                Skip();
            }
        }
    }
    
    bool IsSkipButtonDown()
    {
        foreach (var player in Rewired.ReInput.players.AllPlayers)
        {
            var actionid = Gardaro.Platforms.PS4Utility.GetSubmitActionId();
            if (player.GetButtonDown(actionid)) return true;
        }
        
        return false;
    }

    void Skip()
    {
        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.sounds.skip);
        End();
    }
    
    void End()
    {
        ended = true;
        Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, titleSceneData, titleTransitionData);
    }
    
    #region ITransitionEnterEndedListener Members

    public void OnTransitionEnterEnded(FrameworkEntity entity)
    {
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionEnterEndedListener();
        started = true;
    }
        
    #endregion
}
