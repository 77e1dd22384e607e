using System.Xml.Serialization;
using DG.Tweening;
using Rewired;
using Rewired.Data;
using Rewired.UI.ControlMapper;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Sigtrap.Relays;
using UnityEngine.Video;

public class DemoTitleScene : MonoBehaviour
{
    [SerializeField] CatQuest.Data.SceneData sceneData;
    [SerializeField] CatQuest.Data.CameraTransitionData transitionData;
    [SerializeField] CatQuest.Data.SoundData titleBGM;
    [SerializeField] CatQuest.Data.SoundData startSFX;
    [SerializeField] Image touchPanel;
    [SerializeField] Animator animator;
    [SerializeField] TitleSceneCanvasAnimator canvasAnimator;
    
    int titleIdleHash = Animator.StringToHash("title_idle");
    int titleMoveHash = Animator.StringToHash("title_move");
    bool started;
    bool menuShown;
 
    [SerializeField] bool enableAttractMode;
    [SerializeField] float timeToEnterAttractMode;
    float elapsedTime;
    bool isInAttractMode;
    [SerializeField] VideoPlayer videoPlayer;

    AudioContext audioContext;
    InputContext inputContext;
    [SerializeField] DemoMenuViewController demoMenu;
    
    void OnEnable()
    {
        inputContext = Contexts.sharedInstance.input;
        audioContext = Contexts.sharedInstance.audio;
        audioContext.CreateBGM(titleBGM);
        inputContext.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);

        touchPanel.OnPointerClickAsRelay().AddListener(touchPanel_OnPointerClick);

        ShowTitle();
    }

    bool touchPanelClicked;
    void touchPanel_OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left) return;
        
        touchPanelClicked = true;
    }

    private void Update()
    {
        if (isInAttractMode)
        {
            if (WillExitAttractMode())
            {
                ExitAttractMode();
            }
        }
        else
        {
            if (!menuShown)
            {
                if (AnyButtonDown() || AnyTouchDown())
                {
                    ShowMenu();
                }
            }
            
            if (WillExitAttractMode())
            {
                elapsedTime = 0f;
            }
            
            elapsedTime += Time.deltaTime;
            if (elapsedTime > timeToEnterAttractMode)
            {
                EnterAttractMode();
                elapsedTime = 0f;
            }
        }
        touchPanelClicked = false;
    }

    void EnterAttractMode()
    {
        if (!enableAttractMode) return;
        isInAttractMode = true;
        audioContext.StopBGM(0.5f);
        videoPlayer.enabled = true;
        videoPlayer.Play();
        inputContext.CreateInputStateCommand(InputStateCommand.Set, InputState.None);
    }

    void ExitAttractMode()
    {
        videoPlayer.Stop();
        audioContext.CreateBGM(titleBGM);
        isInAttractMode = false;
        inputContext.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);
        ShowTitle();
    }

    bool WillExitAttractMode()
    {
        return AnyButtonDown() || AnyAxisMoved() || AnyTouchDown();
    }

    void ShowTitle()
    {
        menuShown = false;
        animator.Play(titleIdleHash);
        demoMenu.Deactivate();
    }
    
    void ShowMenu()
    {
        canvasAnimator.OnMenuBecameVisible.RemoveAll(clearPersistents:true);
        canvasAnimator.OnMenuBecameVisible.AddOnce(canvasAnimator_OnMenuBecameVisible);
        animator.Play(titleMoveHash);
    }

    void canvasAnimator_OnMenuBecameVisible()
    {
        menuShown = true;
        demoMenu.OnOnePlayer.RemoveAll(clearPersistents:true);
        demoMenu.OnTwoPlayer.RemoveAll(clearPersistents:true);
        demoMenu.OnOnePlayer.AddOnce(OnOnePlayer);
        demoMenu.OnTwoPlayer.AddOnce(OnTwoPlayer);
        demoMenu.Activate();
    }
    
    void StartGame()
    {
        if (started) return;
        started = true;
        enabled = false;
        audioContext.StopBGM(0.5f);
        audioContext.CreateSFX(startSFX);
        Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, sceneData, transitionData);
    }

    private bool AnyButtonDown()
    {
        return ReInput.controllers.GetAnyButton();
    }

    private bool AnyAxisMoved()
    {
        return Input.GetAxis("Horizontal") != 0f || Input.GetAxis("Vertical") != 0f;
    }

    private bool MouseMoved()
    {
        return ReInput.controllers.Mouse.GetLastTimeAnyAxisChanged() > ReInput.time.unscaledTime - 0.25;
    }

    private bool AnyTouchDown()
    {
        return touchPanelClicked;
    }

    private void OnOnePlayer()
    {
        Contexts.sharedInstance.gameState.SetGameMode(GameMode.SinglePlayer);
        StartGame();
    }

    private void OnTwoPlayer()
    {
        Contexts.sharedInstance.gameState.SetGameMode(GameMode.TwoPlayer);
        StartGame();
    }
}
