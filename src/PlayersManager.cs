/*
 * Holds sprite animation sets for each team and body part, and builds a random outfit from them
 * for the player car and the enemy cars. Init copies team 0's hair and eyes entries over every
 * other team's, so those parts are shared. UpdateMainPlayer skins the player car.
 * UpdateEnemyPlayers skins the enemy prefabs and every pooled enemy car using the opponents of the
 * given team.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayersManager : MonoSingleton<PlayersManager>
{
	[System.Serializable]
	public class Player
	{
		public tk2dSpriteAnimation[] shirtAnim;

		public tk2dSpriteAnimation[] hairAnim;

		public tk2dSpriteAnimation[] headsAnim;

		public tk2dSpriteAnimation[] pantsAnim;

		public tk2dSpriteAnimation[] eyesAnim;
	}

	public enum EPlayersParts
	{
		Shirt,
		Hair,
		Head,
		Pants,
		Eyes,
		NumberOfParts
	}

	[SerializeField]
	private PoolCollection playersCollection;

	[SerializeField]
	private Player[] players = new Player[(int)TeamsManager.ETeams.NumberOfTeams];

	public override void Init()
	{
		base.Init();
		// Starts at 1 because team 0 is the source. Each team's hair and eyes arrays must be no
		// longer than team 0's, or the copy indexes past its end.
		for (int i = 1; i < players.Length; i++)
		{
			for (int j = 0; j < players[i].hairAnim.Length; j++)
			{
				players[i].hairAnim[j] = players[0].hairAnim[j];
			}
			for (int k = 0; k < players[i].eyesAnim.Length; k++)
			{
				players[i].eyesAnim[k] = players[0].eyesAnim[k];
			}
		}
	}

	public void UpdateEnemyPlayers(TeamsManager.ETeams team)
	{
		TeamsManager.ETeams[] opponentsTeams = TeamsManager.GetOpponentsTeams(team);
		EnemyCar[] enemyCarPrefabs = MonoSingleton<EnemyCarGenerator>.Instance.m_enemyCarPrefabs;
		// Enemy prefab i gets opponent team i, so there must be at least as many prefabs as
		// opponents.
		for (int i = 0; i < opponentsTeams.Length; i++)
		{
			int playerIndex = (int)opponentsTeams[i];
			tk2dSpriteAnimation[] spriteAnims = GetSpriteAnims(playerIndex);
			enemyCarPrefabs[i].UpdateSkin(opponentsTeams[i], spriteAnims, false);
		}
		List<PoolDetector> allObjects = new List<PoolDetector>(playersCollection.GetAllObjects());
		foreach (PoolDetector item in allObjects)
		{
			EnemyCar component = item.GetComponent<EnemyCar>();
			// A pooled car's kindOfGame, cast to int, indexes the opponents array to pick the team
			// that car shows.
			int enemyPlayerIndex = (int)opponentsTeams[(int)component.kindOfGame];
			tk2dSpriteAnimation[] enemySpriteAnims = GetSpriteAnims(enemyPlayerIndex);
			component.UpdateSkin(opponentsTeams[(int)component.kindOfGame], enemySpriteAnims, true);
		}
	}

	public void UpdateMainPlayer(TeamsManager.ETeams team)
	{
		int teamIndex = (int)team;
		tk2dSpriteAnimation[] spriteAnims = GetSpriteAnims(teamIndex);
		MonoSingleton<PlayerCar>.Instance.UpdateSkin(spriteAnims);
	}

	private tk2dSpriteAnimation[] GetSpriteAnims(int playerIndex)
	{
		// Integer Random.Range excludes its upper bound, so each index is in range. An empty array
		// still gives index 0, and the lookup below throws. The result follows EPlayersParts
		// order, which PlayerCar.UpdateSkin uses.
		int shirtIndex = Random.Range(0, players[playerIndex].shirtAnim.Length);
		int hairIndex = Random.Range(0, players[playerIndex].hairAnim.Length);
		int headIndex = Random.Range(0, players[playerIndex].headsAnim.Length);
		int pantsIndex = Random.Range(0, players[playerIndex].pantsAnim.Length);
		int eyesIndex = Random.Range(0, players[playerIndex].eyesAnim.Length);
		return new tk2dSpriteAnimation[(int)EPlayersParts.NumberOfParts]
		{
			players[playerIndex].shirtAnim[shirtIndex],
			players[playerIndex].hairAnim[hairIndex],
			players[playerIndex].headsAnim[headIndex],
			players[playerIndex].pantsAnim[pantsIndex],
			players[playerIndex].eyesAnim[eyesIndex]
		};
	}
}
