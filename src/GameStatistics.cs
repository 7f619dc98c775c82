/*
 * Keeps the best score in PlayerPrefs under "LocalRecord" and sends scores to the active Social
 * platform. TryLogIn installs GPGSocial as Social.Active once, then runs its callback after
 * authentication. OnNewScore stores a higher score and reports it only if already signed in.
 * ShowLeaderboardUI retries login, reports the stored record, then opens the leaderboard.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameStatistics : MonoSingleton<GameStatistics>
{
	private const string LEADERBOARD_SCORE = "YOUR_LEADERBOARD_ID";

	private int m_localRecord;

	private bool m_loginFailedOrCanceled;

	private bool m_GPGInited;

	internal int bestRecord
	{
		get
		{
			return m_localRecord;
		}
	}

	public override void Init()
	{
		base.Init();
		m_localRecord = PlayerPrefs.GetInt("LocalRecord", 0);
	}

	/// <summary>
	/// After a failed or canceled login, calls with ignoreCanceledLogin false do nothing and
	/// okAction never runs. Passing true tries authentication again.
	/// </summary>
	private void TryLogIn(System.Action okAction, bool ignoreCanceledLogin)
	{
		if (!m_GPGInited)
		{
			Social.Active = new GPGSocial();
			m_GPGInited = true;
		}
		if (!Social.localUser.authenticated)
		{
			if (!m_loginFailedOrCanceled || ignoreCanceledLogin)
			{
				Social.localUser.Authenticate(delegate(bool b)
				{
					if (b)
					{
						okAction.Invoke();
					}
					else
					{
						m_loginFailedOrCanceled = true;
					}
				}
				);
			}
		}
		else
		{
			okAction.Invoke();
		}
	}

	internal bool OnNewScore(int newScore)
	{
		bool result = false;
		// Only a strictly higher score counts. An equal score returns false and writes nothing.
		if (newScore > m_localRecord)
		{
			m_localRecord = newScore;
			result = true;
			PlayerPrefs.SetInt("LocalRecord", m_localRecord);
			PlayerPrefs.Save();
			if (Social.localUser.authenticated)
			{
				Social.ReportScore(newScore, LEADERBOARD_SCORE, null);
			}
		}
		return result;
	}

	internal void ShowLeaderboardUI()
	{
		TryLogIn(delegate
		{
			// The -1 default means no record was ever saved, so the leaderboard is not opened.
			int record = PlayerPrefs.GetInt("LocalRecord", -1);
			if (record != -1)
			{
				Social.ReportScore(record, LEADERBOARD_SCORE, delegate
				{
					Social.ShowLeaderboardUI();
				});
			}
		}
		, true);
	}
}
