/*
 * Wraps GameKitManager for sign-in and achievement reporting. Each read of authenticated asks
 * GameKitManager afresh. The public methods act at once when signed in, or run Authenticate first
 * and continue inside its callback. Achievement ids are mapped from a global id to a per-platform
 * id through NativePluginsSettings.
 */
using System;
using AppleNativePlugin;
using AppleNativePlugin.GameKit;
using Gardaro.NativePlugins;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameServiceManager : SingletonMonoBehaviour<GameServiceManager>
{
    public bool authenticated { get { return SharedManager<GameKitManager>.Instance.IsAuthenticated(); } }

    private float cachedTimeScale;

    protected override void Initialize() { }

    /// <summary>
    /// When already signed in, the callback runs synchronously with true; otherwise it runs
    /// whenever GameKitManager reports the result. A null callback is allowed.
    /// </summary>
    public void Authenticate(Action<bool> callback = null)
    {
        if (!authenticated)
        {
            SharedManager<GameKitManager>.Instance.Authenticate((bool success) =>
            {
                if (callback != null)
                {
                    callback(success);
                }
            });
        }
        else
        {
            if (callback != null)
            {
                callback(true);
            }
        }
    }

    // Used only for the inital authentication, so player name can appear after logging in
    public void InitialAuthenticate(Action<bool> callback = null)
    {
        if (!authenticated)
        {
            SharedManager<GameKitManager>.Instance.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.LogFormat("[GameServiceManager] player successfully authenticated. PlayerID={0} PlayerName={1}", GetTeamPlayerID(), Social.localUser.userName);
                }

                if (callback != null)
                {
                    callback(success);
                }
            });
        }
        else
        {
            if (callback != null)
            {
                callback(true);
            }
        }
    }

    public void ShowAchievementsUI()
    {
        if (authenticated)
        {
            DoShowAchievementsUI();
        }
        else
        {
            // If sign-in fails, nothing is shown and no error is reported.
            Authenticate((bool success) => 
            {
                if (success)
                {
                    DoShowAchievementsUI();
                }
            }
            );
        }
    }

    public void ReportProgress(string achievementGID, float progress, Action<bool> callback)
    {
        if (authenticated)
        {
            // A global id with no entry for this platform yields null, which is passed to
            // GameKitManager as is.
            var achievementID = GetAchievementID(achievementGID, Contexts.sharedInstance.config.platform.value);
            SharedManager<GameKitManager>.Instance.ReportProgress(achievementID, progress, (bool success) =>
            {
                if (callback != null)
                {
                    callback(success);
                }
            });
        }
        else
        {
            // While signed out, only completed progress of 100 or more triggers a sign-in and a
            // retry. Smaller progress is dropped and the callback is never invoked.
            if (progress >= 100.0f)
            {
                Authenticate((bool success) =>
                {
                    if (success)
                    {
                        ReportProgress(achievementGID, progress, callback);
                    }
                });
            }
        }
    }

    public string GetTeamPlayerID()
    {
        return Social.localUser.id;
    }

    /// <summary>
    /// Linear search in which the first entry matching both the global id and the platform wins;
    /// returns null when nothing matches.
    /// </summary>
    public static string GetAchievementID(string globalID, Platform platform)
    {
        foreach (var ach in SingletonScriptableObject<NativePluginsSettings>.Instance.GameServices.achievementIDs)
        {
            if (ach.globalID.Equals(globalID))
            {
                foreach (var pair in ach.platformIDs)
                {
                    if (pair.platform == platform)
                    {
                        return pair.achievementID;
                    }
                }
            }
        }
        return null;
    }

    void DoShowAchievementsUI()
    {
    }

    void OnAchievementViewDismissed()
    {
        Debug.Log("OnAchievementViewDismissed");
        Time.timeScale = cachedTimeScale;
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
    }
}
