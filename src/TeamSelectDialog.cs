using UnityEngine;

/// <summary>
/// The player's team choice, saved as PlayerPrefs "PlayerTeam" (read by PlayerCar.Start).
/// </summary>
public class TeamSelectDialog : Dialog
{
	[SerializeField] private SelectionOutline m_selectionOutline;

	/// <summary>
	/// None until set, so PlayerCar.Start always applies the saved team's skin.
	/// </summary>
	private TeamsManager.ETeams m_selectedTeam = TeamsManager.ETeams.None;

	public TeamsManager.ETeams selectedTeam
	{
		get
		{
			return m_selectedTeam;
		}
	}

	public void SetMainPlayer(TeamsManager.ETeams team)
	{
		m_selectedTeam = team;
		MonoSingleton<PlayersManager>.Instance.UpdateMainPlayer(team);

		// Inactive icons are included: the dialog may be hidden.
		TeamIcon[] icons = GetComponentsInChildren<TeamIcon>(true);
		for (int i = 0; i < icons.Length; i++)
		{
			if (icons[i].team == team)
			{
				m_selectionOutline.MoveTo(icons[i]);
				break;
			}
		}
	}

	/// <summary>
	/// A team icon's tk2dUIItem sends itself.
	/// </summary>
	private void OnTeamIconClick(tk2dUIItem item)
	{
		MonoSingleton<AudioPlayer>.Instance.PlayButtonSfx();
		TeamsManager.ETeams team = item.GetComponent<TeamIcon>().team;
		SetMainPlayer(team);
		PlayerPrefs.SetInt("PlayerTeam", (int)team);
	}

	private void OnCloseButtonClick()
	{
		MonoSingleton<AudioPlayer>.Instance.PlayButtonSfx();
		Hide();
		MonoSingleton<DialogsRegistry>.Instance.logoDialog.Show();
	}
}
