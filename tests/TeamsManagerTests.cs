/*
 * Checks the opponent table from TeamsManager.GetOpponentsTeams for all 32 teams, indexed by the
 * EGames values. Group tours stay inside a four-team group and are symmetric, while knockout
 * opponents come from widening blocks of the bracket and the final excludes them.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Teams = TeamsManager.ETeams;

public class TeamsManagerTests
{
	private const int ROUND_OF_SIXTEEN = (int)TeamsManager.EGames.RoundOfSixteen;
	private const int QUARTERFINAL = (int)TeamsManager.EGames.Quarterfinal;
	private const int SEMIFINAL = (int)TeamsManager.EGames.Semifinal;
	private const int FINAL = (int)TeamsManager.EGames.Final;

	[Fact]
	public void GroupGamesAreASymmetricRoundRobin()
	{
		for (int team = 0; team < 32; team++)
		{
			Teams[] opponents = TeamsManager.GetOpponentsTeams((Teams)team);
			HashSet<int> met = new HashSet<int>();
			for (int tour = 0; tour < ROUND_OF_SIXTEEN; tour++)
			{
				int opponent = (int)opponents[tour];
				// team / 4 is the group: teams 0–3 form group 0, teams 4–7 form group 1, and so
				// on.
				Assert.Equal(team / 4, opponent / 4);
				Assert.NotEqual(team, opponent);
				// The table is symmetric: if A meets B in tour t, then B meets A in tour t.
				Assert.Equal((Teams)team, TeamsManager.GetOpponentsTeams((Teams)opponent)[tour]);
				met.Add(opponent);
			}
			// Three tours against three distinct teams make a full round robin.
			Assert.Equal(3, met.Count);
		}
	}

	[Fact]
	public void KnockoutOpponentsComeFromTheBracketAndTheFinalExcludesThem()
	{
		// Draws gathered per group of the player, so that every possible opponent shows up.
		Dictionary<int, HashSet<int>>[] drawn = { new Dictionary<int, HashSet<int>>(), new Dictionary<int, HashSet<int>>(), new Dictionary<int, HashSet<int>>() };
		for (int seed = 1; seed <= 40; seed++)
		{
			// A fixed seed makes the draws repeatable, and 40 seeds give enough draws to collect
			// each possible opponent.
			Random.seed = seed;
			for (int team = 0; team < 32; team++)
			{
				Teams[] opponents = TeamsManager.GetOpponentsTeams((Teams)team);
				int group = team / 4;
				Assert.Equal(group ^ 1, (int)opponents[ROUND_OF_SIXTEEN] / 4);
				Assert.Equal((group / 2) ^ 1, (int)opponents[QUARTERFINAL] / 8);
				// For team 21 (group 5): the round-of-sixteen opponent is in group 4 (16–19), the
				// quarterfinal opponent comes from 5 / 2 ^ 1 = 3 (teams 24–31), and the semifinal
				// opponent from 5 / 4 ^ 1 = 0 (teams 0–15).
				Assert.Equal((group / 4) ^ 1, (int)opponents[SEMIFINAL] / 16);
				int final = (int)opponents[FINAL];
				Assert.InRange(final, 0, 31);
				// The final may be against any team except the team itself and its three knockout
				// opponents.
				Assert.DoesNotContain((Teams)final, new Teams[] { (Teams)team, opponents[ROUND_OF_SIXTEEN], opponents[QUARTERFINAL], opponents[SEMIFINAL] });
				for (int round = 0; round < 3; round++)
				{
					if (!drawn[round].ContainsKey(group))
					{
						drawn[round][group] = new HashSet<int>();
					}
					drawn[round][group].Add((int)opponents[ROUND_OF_SIXTEEN + round]);
				}
			}
		}
		// The partner group's 4 teams, the other pair's 8, the other half's 16.
		for (int group = 0; group < 8; group++)
		{
			// Over all seeds, every team in each source block must have been drawn at least once.
			Assert.Equal(4, drawn[0][group].Count);
			Assert.Equal(8, drawn[1][group].Count);
			Assert.Equal(16, drawn[2][group].Count);
		}
	}
}
