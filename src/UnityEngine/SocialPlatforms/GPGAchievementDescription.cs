/*
 * Implements Unity's IAchievementDescription as plain read-write properties with no logic of their
 * own, so callers fill and read every field directly.
 */
using UnityEngine;
 
namespace UnityEngine.SocialPlatforms {
	public class GPGAchievementDescription : IAchievementDescription {
	
		public GPGAchievementDescription()
		{}
		
		public string achievedDescription { get; set; }
		public bool hidden { get; set; }
		public string id { get; set; }
		public Texture2D image { get; set; }
		public int points { get; set; }
		public string title { get; set; }
		public string unachievedDescription { get; set; }
		
	}
}
