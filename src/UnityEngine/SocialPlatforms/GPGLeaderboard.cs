/*
 * Implements Unity's ILeaderboard with settable id, range, time scope and user scope. The other
 * members are fixed: loading is always false, scores and localUserScore are null, maxRange is 0
 * and title is empty. LoadScores and SetUserFilter do nothing.
 */
using UnityEngine;
using System;  //Action
 
namespace UnityEngine.SocialPlatforms {
	public class GPGLeaderboard : ILeaderboard {
	
		public GPGLeaderboard()
		{
		}
		
		public string id { get; set; }
		public bool loading { get { return false; } }
		public IScore localUserScore { get { return null; } }
		public uint maxRange { get { return 0; } }
		public Range range { get; set; }
		public IScore[] scores { get { return null; } }
		public TimeScope timeScope { get; set; }
		public string title { get { return String.Empty; } }
		public UserScope userScope { get; set; }
		
		public void LoadScores(Action<bool> callback) {
			
		}
		
		public void SetUserFilter(string[] userIDs) {
			
		}
		
	}
}
