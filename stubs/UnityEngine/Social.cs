// Stand-in for the Unity engine's Social API: the active platform (by default a local one whose user
// is not signed in) and the SocialPlatforms types that src/UnityEngine/SocialPlatforms implements.
using System;

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		public static ISocialPlatform Active = new Local();

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void ShowLeaderboardUI()
		{
			Active.ShowLeaderboardUI();
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
	}

	public interface IAchievementDescription
	{
	}

	public interface ILeaderboard
	{
	}

	public interface IScore
	{
	}

	public struct Range
	{
	}

	public enum TimeScope
	{
	}

	public enum UserScope
	{
	}

	/// <summary>
	/// The default platform: its user is not signed in and cannot sign in; scores are not kept.
	/// </summary>
	public class Local : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser
		{
			get { return this; }
		}

		public bool authenticated
		{
			get { return false; }
		}

		public void Authenticate(Action<bool> callback)
		{
			callback(false);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (callback != null)
			{
				callback(false);
			}
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("Social: not signed in");
		}
	}
}
