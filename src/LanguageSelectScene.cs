using I2.Loc;
using UnityEngine;

public class LanguageSelectScene : MonoBehaviour
{
    [SerializeField] LanguageSelectViewController languageSelectViewController;
    [Header("[ Go to Title ]")]
    [SerializeField] CatQuest.Data.SceneData titleSceneData;
    [SerializeField] CatQuest.Data.CameraTransitionData transitionData;
    [Header("[ tvOS ]")]
    [SerializeField] GameObject gamepadRequiredIcon;

    InputContext inputContext;
    FrameworkContext frameworkContext;
    bool transitionStarted;

    void Awake()
    {
        inputContext = Contexts.sharedInstance.input;
        frameworkContext = Contexts.sharedInstance.framework;
    }

    void Start()
    {
        LocalizationManager.CurrentLanguage = "English"; // Temporarily show in English.
        
        var platform = Contexts.sharedInstance.config.platform.value;
        gamepadRequiredIcon.SetActive(platform == Platform.tvOS);

        ShowLanguageSelect();
    }

    void ShowLanguageSelect()
    {
        LocalizationHelper.OnLanguageChanged += OnLanguageChanged;
        inputContext.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);
        inputContext.ShowCursor();
        languageSelectViewController.Show();
    }
    
    void OnLanguageChanged(string language)
    {
        if (transitionStarted) return;
        transitionStarted = true;
        
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.controllerPromptSettings.assignmentSuccessSFX);
        inputContext.CreateInputStateCommand(InputStateCommand.Set, InputState.None);
        inputContext.HideCursor();
        languageSelectViewController.Hide(null, true, true);
        LocalizationHelper.OnLanguageChanged -= OnLanguageChanged;
        frameworkContext.CreateSceneCommand(SceneCommand.Change, this.titleSceneData, this.transitionData);

        frameworkContext.savedSettings.value.language = language;
        frameworkContext.savedSettings.value.Save();
    }
}
