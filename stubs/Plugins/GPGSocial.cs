// Stand-in for the Google Play Games plugin's GPGSocial: a local social platform with one local player and a best score per leaderboard.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GPGSocial : ISocialPlatform
{
	private const string PLAYER_NAME = "Local Player";

	/// <summary>
	/// When true, sign-in fails. Only tests set it.
	/// </summary>
	public static bool refuseSignIn;

	private readonly LocalUser m_localUser = new LocalUser();
	private readonly Dictionary<string, long> m_bestScores = new Dictionary<string, long>();

	public ILocalUser localUser
	{
		get { return m_localUser; }
	}

	public void ReportScore(long score, string board, Action<bool> callback)
	{
		long best;
		if (!m_bestScores.TryGetValue(board, out best) || score > best)
		{
			m_bestScores[board] = score;
		}
		if (callback != null)
		{
			callback(true);
		}
	}

	public void ShowLeaderboardUI()
	{
		foreach (KeyValuePair<string, long> board in m_bestScores)
		{
			Debug.Log("Leaderboard " + board.Key + ": 1. " + PLAYER_NAME + " " + board.Value);
		}
	}

	private class LocalUser : ILocalUser
	{
		private bool m_authenticated;

		public bool authenticated
		{
			get { return m_authenticated; }
		}

		public void Authenticate(Action<bool> callback)
		{
			m_authenticated = !refuseSignIn;
			Debug.Log(m_authenticated ? "GPGSocial: signed in as " + PLAYER_NAME : "GPGSocial: sign-in refused");
			if (callback != null)
			{
				callback(m_authenticated);
			}
		}
	}
}
