using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using DG.Tweening;
using Gardaro.Platforms;

public class IntroCutscene : MonoBehaviour, ITransitionEnterEndedListener
{
    [Header("[ Cutscene ]")]
    [SerializeField] CatQuest.Data.SoundData bgm;
    
    [Header("[ Overworld ]")]
    CatQuest.Data.SceneData sceneData => Contexts.sharedInstance.config.gameConfig.value.scenes.mainOverworld;
    [FormerlySerializedAs("overworldTransitionData")] [SerializeField] CatQuest.Data.CameraTransitionData transitionData;

    [SerializeField] CutsceneAnimationEventHandler cutsceneAnimationEventHandler;
    [SerializeField] CanvasGroup consoleSkipHint;
    [FormerlySerializedAs("mobileSkipHint")] [SerializeField] CanvasGroup touchSkipHint;
    [SerializeField] float skipResetDuration = 1.0f;
    
    bool canSkip;
    bool started;
    bool ended;
    float elapsedTime;

    void Awake()
    {
        consoleSkipHint.alpha = 0f;
        touchSkipHint.alpha = 0f;
    }
    
    void OnEnable()
    {
        Contexts.sharedInstance.audio.CreateBGM(this.bgm);
        cutsceneAnimationEventHandler.OnCutsceneEnd += () =>
        {
            if (!ended)
            {
                Contexts.sharedInstance.audio.StopBGM(0.5f);
                End();
            }
        };
        
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionEnterEndedListener(this);
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);
    }

    void Update()
    {
        if (!started) return;
        if (!ended)
        {
            var skipButtonDown = Input.GetMouseButtonDown(0) || IsSkipButtonDown();
            if (!canSkip && skipButtonDown)
            {
                ShowSkipHint();
            }
            else if (skipButtonDown)
            {
                Skip();
            }
        }

        if (canSkip)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime > skipResetDuration)
            {
                HideSkipHint();
                elapsedTime = 0f;
            }
        }

    }

    void ShowSkipHint()
    {
        if (IsTouchInput())
        {
            touchSkipHint.DOFade(1f, 0.3f)
                .OnComplete(() =>
                {
                    canSkip = true;
                });
        }
        else
        {
            consoleSkipHint.DOFade(1f, 0.3f)
                .OnComplete(() =>
                {
                    canSkip = true;
                });
    
            var consoleButtonHint = consoleSkipHint.GetComponentInChildren<ButtonHint>(includeInactive:true);
            consoleButtonHint.UpdateView(-1, true);
        }
    }
    
    void HideSkipHint()
    {
        touchSkipHint.DOFade(0f, 0.3f);
        consoleSkipHint.DOFade(0f, 0.3f);
        canSkip = false;
    }

    bool IsTouchInput()
    {
        return Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Touch;
    }
    
    bool IsSkipButtonDown()
    {
        foreach (var player in Rewired.ReInput.players.AllPlayers)
        {
            var actionid = PS4Utility.GetSubmitActionId();
            if (player.GetButtonDown(actionid)) return true;
        }
        
        return false;
    }

    void Skip()
    {
        Contexts.sharedInstance.audio.StopBGM(0.5f);
        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.sounds.skip);
        End();
    }
    
    void End()
    {
        ended = true;
        Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, sceneData, transitionData);
    }
    
    #region ITransitionEnterEndedListener Members

    public void OnTransitionEnterEnded(FrameworkEntity entity)
    {
        started = true;
    }
        
    #endregion
}
