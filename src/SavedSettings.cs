/*
 * Persisted player settings for display, volume, language, controller and install id. The
 * constructor seeds defaults from the current screen. Save refreshes volumes and language from the
 * audio context and localization manager, writes to a fixed path, and can also copy window
 * settings into PlayerPrefs. Load falls back to a freshly built default object on any error.
 * ApplySettings pushes the stored resolution and mode to the screen.
 */
using System;
using UnityEngine;
using I2.Loc;
using Gardaro.Framework.FileSystem;
using CatQuest.Data;
using Gardaro.Framework;

[Serializable]
public class SavedSettings
{
    // display
    public bool isFullScreen;
    public int resolutionWidth;
    public int resolutionHeight;

    // volume
    public float bgmVolume;
    public float sfxVolume;

    // language
    public string language;

    // input
    [Obsolete] public int inputSystemType;

    [Obsolete] public string lastUsedSavedGamePath; // [DEPRECATED]

    //Controller
    public bool rumble;

    public int keyartIndex;

    [Range(0.0f, 1f)]
    public float controllerDeadZone;

    public Guid installGUID;

    public SavedSettings()
    {
        isFullScreen = Screen.fullScreen;
        // Defaults use the display's current resolution, not the window size.
        resolutionWidth = Screen.currentResolution.width;
        resolutionHeight = Screen.currentResolution.height;
        sfxVolume = 1f;
        bgmVolume = 1f;
        language = GetDefaultLanguage();
        inputSystemType = 1;
        lastUsedSavedGamePath = string.Empty;
        // A new GUID on each construction, so a Load that falls back to defaults also yields a new
        // install id.
        installGUID = Guid.NewGuid();
        rumble = true;
        // -1 is the default, and DeserializeDefaults sets the same value.
        keyartIndex = -1;
        controllerDeadZone = GetControllerDeadzoneDefault();
    }

    public void Save(bool saveWindowSettings = false)
    {
        Debug.Log("[GA_DEBUG]:SavedSettings.Save() called.");

        bgmVolume = Contexts.sharedInstance.audio.bGMVolume.value;
        sfxVolume = Contexts.sharedInstance.audio.sFXVolume.value;
        language = LocalizationManager.CurrentLanguage;
        try
        {
            Contexts.sharedInstance.framework.fileSystemService.value.Serialize(Constants.Paths.SavedSettings, this);
        }
        catch (Exception e)
        {
            // Write errors are only logged; the PlayerPrefs step below still runs.
            Debug.LogFormat(e.ToString());
        }

        if (saveWindowSettings)
        {
            // Writes the stored fields, not the live screen state.
            PlayerPrefs.SetInt("Screenmanager Resolution Width", resolutionWidth);
            PlayerPrefs.SetInt("Screenmanager Resolution Height", resolutionHeight);
            PlayerPrefs.SetInt("Screenmanager Is Fullscreen mode", isFullScreen ? 1 : 0);
        }
    }


    public static bool HasSavedSettings()
    {
        return Contexts.sharedInstance.framework.fileSystemService.value.Exists(Constants.Paths.SavedSettings);
    }

    public static SavedSettings Load()
    {
        Debug.Log("[GA_DEBUG]:SavedSettings.Load() called.");

        IFileSystem fileSystem = Contexts.sharedInstance.framework.fileSystemService.value;
        try
        {
            return fileSystem.Deserialize<SavedSettings>(Constants.Paths.SavedSettings);
        }
        catch (Exception e)
        {
            Debug.LogWarning(e.ToString());
            Debug.LogWarning("SavedSettings::Load error loading settings file! Using default settings.");
            // Any exception, whatever its cause, yields defaults instead of reaching the caller.
            return new SavedSettings();
        }
    }

    // Generally this may need adjustment in the future when supporting multiple platforms
    public void ApplySettings()
    {
        Debug.LogFormat("ApplySettings SetResolution {0}x{1} Fullscreen {2}", resolutionWidth, resolutionHeight, isFullScreen);
        Screen.SetResolution(resolutionWidth, resolutionHeight, isFullScreen);
    }

    [System.Runtime.Serialization.OnDeserializing]
    void DeserializeDefaults(System.Runtime.Serialization.StreamingContext context)
    {
        // Runs before stored values are read, when the serializer honors OnDeserializing, so a
        // file without keyartIndex keeps -1 instead of 0.
        keyartIndex = -1;
    }

    private string GetDefaultLanguage()
    {
        language = Constants.Languages.English;
        I2.Loc.LocalizationManager.GetAllLanguages(true);
        language = null;
        Debug.Log("[GA_DEBUG]:SavedSettings.GetDefaultLanguage() returns " + language);
        return language;
    }

    private float GetControllerDeadzoneDefault()
    {
        return 0;
    }
}
