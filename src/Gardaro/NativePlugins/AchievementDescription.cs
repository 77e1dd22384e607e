/*
 * Plain data for one achievement: its two descriptions, hidden flag, id, image, point value and
 * title.
 */
using UnityEngine;

namespace Gardaro.NativePlugins {
	public class AchievementDescription {
		public delegate void LoadAchievementDescriptionsCompletion(bool success);

		public string achievedDescription;
		public string unachievedDescription;
		public bool hidden = false;
		public string id;
		public Texture2D image;
		public int points = 0;
		public string title;
	}
}
