/*
 * At startup, loads the saved settings or falls back to defaults, applies their language to I2
 * localization, and publishes them as unique framework state with the scene type set to None.
 */
using CatQuest;
using CatQuest.Data;
using Entitas;

public class InitializeFrameworkSystem : IInitializeSystem
{
    private readonly FrameworkContext frameworkContext;
    public InitializeFrameworkSystem(Contexts contexts)
    {
        frameworkContext = contexts.framework;
    }
    public void Initialize()
    {
        // When nothing is stored, a newly constructed SavedSettings is used, so a unique settings
        // component exists in either case.
        SavedSettings settings = SavedSettings.HasSavedSettings()
            ? SavedSettings.Load()
            : new SavedSettings();
        I2.Loc.LocalizationManager.CurrentLanguage = settings.language;
        frameworkContext.SetSavedSettings(settings);
        frameworkContext.SetSceneType(SceneType.None);
    }
}
