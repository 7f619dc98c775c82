/*
 * Holds achievement data for Unity's IAchievement through settable properties. ReportProgress only
 * logs a warning and does not invoke its callback.
 */
using UnityEngine;
using System;

namespace UnityEngine.SocialPlatforms {
	public class GPGAchievement : IAchievement {
		
		public GPGAchievement()
		{
		}
		
		public bool completed { get; set; }
		public bool hidden { get; set; }
		public string id { get; set; }
		public DateTime lastReportedDate { get; set; }
		public double percentCompleted { get; set; }
		
		public void ReportProgress(Action<bool> callback) {
			Debug.LogWarning("Reporting Progress From IAchievement. This is not implemented in GPG, use Social.ReportProgress");
		}
		
	}
}
