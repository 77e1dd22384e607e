// Stand-in for the GOG Galaxy wrapper (achievements, headless): never signed in.

public class GalaxyManager {
    static GalaxyManager instance;

    public static GalaxyManager Instance {
        get {
            if (instance == null) instance = new GalaxyManager();
            return instance;
        }
    }

    public StatsAndAchievementsHelper StatsAndAchievements { get; } = new StatsAndAchievementsHelper();

    public bool IsSignedIn(bool silent) {
        return false;
    }

    /// <summary>Achievements and stats: nothing is stored headless.</summary>
    public class StatsAndAchievementsHelper {
        public void SetAchievement(string apiName) {
        }

        public void ResetStatsAndAchievements() {
        }
    }
}
