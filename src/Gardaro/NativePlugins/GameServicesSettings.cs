/*
 * Serializable game-services settings. Each global achievement ID maps to per-platform IDs, and
 * each Steam achievement names, by API name, the stat that tracks its progress.
 */
using System.Collections.Generic;

namespace Gardaro.NativePlugins {
	[System.Serializable]
	public class GameServicesSettings {
		public List<AchievementID> achievementIDs;

		public List<SteamAchievement> SteamAchievements;
	}

	[System.Serializable]
	public class AchievementID {
		public string globalID;

		public List<PlatformID> platformIDs;
	}

	[System.Serializable]
	public class PlatformID {
		public Platform platform;

		public string achievementID;
	}

	[System.Serializable]
	public class SteamAchievement {
		public string APIName;

		public SteamStat progressStat;
	}

	[System.Serializable]
	public class SteamStat {
		public string APIName;
	}
}
