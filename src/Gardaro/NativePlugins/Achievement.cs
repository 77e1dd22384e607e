namespace Gardaro.NativePlugins {
	public class Achievement {
		public delegate void LoadAchievementsCompletion(bool success);

		public delegate void ReportProgressCompletion(bool success, string errorMessage);

		public bool completed = false;

		public bool hidden = false;

		public string id;

		public System.DateTime lastReportedDate;

		public double percentCompleted = 0;

		private event ReportProgressCompletion ReportProgressFinishedEvent;

		/// <summary>
		/// Reports progress and callback on completion with error if any error occured
		/// </summary>
		/// <param name="_onCompletion">On completion with error if any error occured.
		/// Succeed is true if the progress is reported successfully, otherwise success = false and errorMessage will contain an error message.</param>
		public virtual void ReportProgress(ReportProgressCompletion _onCompletion) {
			// Assigning replaces any handler from an earlier call instead of adding to it, so only
			// the most recent callback is kept.
			ReportProgressFinishedEvent = _onCompletion;
		}
	}
}
