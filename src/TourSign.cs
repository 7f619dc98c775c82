using UnityEngine;

/// <summary>
/// The sign on the track naming the game and both teams, e.g. "Final: BRA - GER".
/// </summary>
public class TourSign : MonoBehaviour
{
	[SerializeField] private Label m_label;

	public void Show()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// The opponent is the one PlayersManager.UpdateEnemyPlayers gave to that game's prefab.
	/// </summary>
	public void GenerateTourInfo(TeamsManager.EGames game)
	{
		TeamsManager.ETeams playerTeam = MonoSingleton<DialogsRegistry>.Instance.teamSelectDialog.selectedTeam;
		TeamsManager.ETeams opponentTeam = MonoSingleton<EnemyCarGenerator>.Instance.m_enemyCarPrefabs[(int)game].team;
		// EFIFACodes lists the teams in ETeams order.
		m_label.text = game + ": " + (TeamsManager.EFIFACodes)(int)playerTeam + " - " + (TeamsManager.EFIFACodes)(int)opponentTeam;
	}

	/// <summary>
	/// Places the sign's bottom edge at the top of the camera.
	/// </summary>
	public void PlaceOnField()
	{
		float halfHeight = GetComponent<tk2dSprite>().GetBounds().size.y / 2f;
		transform.position = transform.position.NewY(MonoSingleton<GameCameraInfo>.Instance.topY + halfHeight);
	}

	public void OnReset()
	{
		gameObject.SetActive(false);
	}
}
