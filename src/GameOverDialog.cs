using UnityEngine;

[System.Serializable]
public class MedalDescription
{
	public int requiredScore;
	public string title;
}

public class GameOverDialog : Dialog
{
	/// <summary>
	/// Lowest required score first.
	/// </summary>
	public MedalDescription[] m_medalDescriptions;

	[SerializeField] private Label m_scoreLabel;
	[SerializeField] private Label m_bestLabel;
	[SerializeField] private Label m_medalLabel;

	public override void Show()
	{
		base.Show();

		int score = MonoSingleton<GameController>.Instance.score;
		m_scoreLabel.text = TextFormatting.FormatIntValueToText(score);

		GameStatistics statistics = MonoSingleton<GameStatistics>.Instance;
		bool newRecord = statistics.OnNewScore(score);
		m_bestLabel.text = TextFormatting.FormatIntValueToText(statistics.bestRecord);

		AudioPlayer audio = MonoSingleton<AudioPlayer>.Instance;
		if (newRecord)
		{
			audio.PlayRecordSfx();
			UIEffectZoomExplode.RunFor(m_bestLabel.gameObject);
		}

		// The last medal reached is the highest, as the list is sorted.
		MedalDescription medal = null;
		for (int i = 0; i < m_medalDescriptions.Length; i++)
		{
			if (score >= m_medalDescriptions[i].requiredScore)
			{
				medal = m_medalDescriptions[i];
			}
		}
		if (medal != null)
		{
			m_medalLabel.text = medal.title;
			audio.PlayMedalSfx();
		}
		else
		{
			m_medalLabel.text = "";
		}
	}

	private void OnRestartButtonClick()
	{
		MonoSingleton<AudioPlayer>.Instance.PlayButtonSfx();
		Hide();
		MonoSingleton<GameController>.Instance.Restart();
	}

	private void OnMenuButtonClick()
	{
		MonoSingleton<AudioPlayer>.Instance.PlayButtonSfx();
		Hide();
		MonoSingleton<GameController>.Instance.ShowMenu();
		MonoSingleton<DialogsRegistry>.Instance.logoDialog.Show();
	}

	private void OnScoreButtonClick()
	{
		MonoSingleton<AudioPlayer>.Instance.PlayButtonSfx();
		MonoSingleton<Analytics>.Instance.OnScoreButtonPress();
		MonoSingleton<GameStatistics>.Instance.ShowLeaderboardUI();
	}
}
