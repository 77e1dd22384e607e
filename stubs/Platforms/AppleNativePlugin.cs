// Stand-in for the Apple native plugin (Game Center, headless): never signed in.
using System;

namespace AppleNativePlugin {
    /// <summary>One shared instance of a manager type.</summary>
    public static class SharedManager<T> where T : new() {
        static T instance;

        public static T Instance {
            get {
                if (instance == null) instance = new T();
                return instance;
            }
        }
    }
}

namespace AppleNativePlugin.GameKit {
    /// <summary>Game Center: no local player is ever authenticated, so every request answers false.</summary>
    public class GameKitManager {
        public bool IsAuthenticated() {
            return false;
        }

        public void Authenticate(Action<bool> callback) {
            if (callback != null) callback(false);
        }

        public void ReportProgress(string achievementId, float progress, Action<bool> callback) {
            if (callback != null) callback(false);
        }

        public void SetAccessPointActive(bool isActive) {
        }

        public string GetLocalPlayerDisplayName() {
            return string.Empty;
        }
    }
}
