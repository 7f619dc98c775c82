/*
 * Each test launches the game through GameRun and drives it with text commands such as "tap play"
 * or "wait 0.5". It then checks the status line that Launcher returns, the live objects, or the
 * analytics event list that events reads. Tests of what survives a relaunch call EngineHost.Quit
 * and then Launch with firstLaunch false, so the PlayerPrefs file from the first run is read back.
 * The seed given to Launch or StartMatch fixes Random, so the Drive outcomes asserted here hold
 * for those seeds.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, through the example's scene and commands.
/// </summary>
public class JobTests
{
	private static List<string> events
	{
		get { return FlurryAnalytics.Instance().events; }
	}

	private static string lastEvent
	{
		// Throws if no event has been logged yet, since index -1 is out of range.
		get { return events[events.Count - 1]; }
	}

	[Fact]
	public void FirstLaunchOpensTheTeamSelectAndLaterLaunchesTheMenu()
	{
		GameRun.Launch(1, true);
		Assert.Contains("mode NotStarted", Launcher.Status());
		Assert.Contains("dialogs [TeamSelect]", Launcher.Status());
		// The first tap closes the team select, so the second finds no close button and its status
		// says so.
		Assert.Contains("close is not on screen", GameRun.Run("tap close", "tap close"));
		// A wait whose argument is not a number answers with the command help instead of waiting.
		Assert.StartsWith("Commands:", GameRun.Run("wait 1x"));
		Assert.Contains("dialogs [Logo]", Launcher.Status());
		// Quit ends this launch. The next Launch keeps the PlayerPrefs file, so the team select is
		// skipped and the Logo opens.
		EngineHost.Quit();

		GameRun.Launch(1, false);
		Assert.Contains("dialogs [Logo]", Launcher.Status());
	}

	[Fact]
	public void TheChosenTeamAndTheBestRecordAreKeptForTheNextLaunch()
	{
		GameRun.StartMatch(1);
		// Thirty seconds of steering gives a positive score, which becomes the saved best record.
		GameRun.Drive(30f);
		int best = GameRun.game.score;
		Assert.True(best > 0);
		EngineHost.Quit();

		// Another seed, so only what was saved carries over.
		GameRun.Launch(2, false);
		TeamSelectDialog teamSelect = MonoSingleton<DialogsRegistry>.Instance.teamSelectDialog;
		Assert.Equal(TeamsManager.ETeams.Germany, teamSelect.selectedTeam);
		// The first SelectionOutline, inactive ones included, must sit under the object named
		// Germany.
		Assert.Equal("Germany", teamSelect.GetComponentsInChildren<SelectionOutline>(true)[0].transform.parent.name);
		Assert.Contains("dialogs [Logo]", Launcher.Status());
		// The trailing space keeps a best of 12 from matching a status of best 123.
		Assert.Contains("best " + best + " ", Launcher.Status());
		Assert.Equal(best, MonoSingleton<GameStatistics>.Instance.bestRecord);
	}

	[Fact]
	public void PlayPassesTheBallAndTheFinishedPassStartsTheMatch()
	{
		GameRun.Launch(1, true);
		// Play alone leaves the mode at NotStarted; the match starts only once the pass ends
		// within the next 0.5 s.
		Assert.Contains("mode NotStarted", GameRun.Run("tap Germany", "tap close", "tap play"));
		string status = GameRun.Run("wait 0.5");
		Assert.Contains("mode Normal", status);
		Assert.Contains("dialogs [Hud]", status);
		Assert.Contains("labels [FirstGroupGame: GER - POR]", status);
		Assert.Equal("LevelStart", lastEvent);
		// No ad at the start of a match; the crash test below expects one at game over.
		Assert.False(Ads.shown);
	}

	[Fact]
	public void LeftAndRightChangeLaneWithinTheThreeLanes()
	{
		GameRun.StartMatch(1);
		LevelSettings lanes = MonoSingleton<LevelSettings>.Instance;
		// From the middle lane 1, two left taps reach lane 0, and 0.5 s lets the car slide there
		// (checked to three decimals).
		Assert.Contains("lane 0", GameRun.Run("tap left", "tap left", "wait 0.5"));
		Assert.Equal(lanes.LaneOffset(0), GameRun.player.cachedTransform.position.x, 3);
		// The third right tap does not go past lane 2. The wait is longer because the move spans
		// two lanes.
		Assert.Contains("lane 2", GameRun.Run("tap right", "tap right", "tap right", "wait 0.8"));
		Assert.Equal(lanes.LaneOffset(2), GameRun.player.cachedTransform.position.x, 3);
	}

	[Fact]
	public void OpponentsComeAndTheScoreRisesAsTheyPass()
	{
		GameRun.StartMatch(2);
		// Each opponent appears as lane:signed distance with two decimals, and the first one is
		// ahead, e.g. "opponents [1:+3.20, 0:-0.15]". The $ requires the list to end the status.
		Assert.Matches(@"opponents \[[0-2]:\+\d+\.\d\d(, [0-2]:[+-]\d+\.\d\d)*\]$", Launcher.Status());
		GameRun.Drive(5f);
		Assert.Equal(GameController.Mode.Normal, GameRun.game.mode);
		Assert.True(GameRun.game.score > 0);
	}

	[Fact]
	public void EachSeventyMetresBringTheNextGamesOpponentsAndItsTourSign()
	{
		GameRun.StartMatch(1);
		// Advance clears the cars at every step, so the run cannot crash. The short wait lets the
		// generator place the next game's sign and opponents.
		GameRun.Advance(70f);
		GameRun.Run("wait 0.1");
		TourSign sign = MonoSingleton<EnemyCarGenerator>.Instance.tourSign;
		Assert.Equal("SecondGroupGame: GER - GHA", sign.GetComponentsInChildren<Label>()[0].text);
		// The sign must appear near the top of the screen, above topY minus 1.
		Assert.True(sign.transform.position.y > MonoSingleton<GameCameraInfo>.Instance.topY - 1f);
		foreach (EnemyCar car in Launcher.OnScreen<EnemyCar>())
		{
			Assert.Equal(TeamsManager.EGames.SecondGroupGame, car.kindOfGame);
			Assert.Equal(TeamsManager.ETeams.Ghana, car.team);
		}
		GameRun.Advance(70f);
		Assert.Contains("ThirdGroupGame: GER - USA", GameRun.Run("wait 0.1"));
	}

	[Fact]
	public void TheTrackCoversTheScreenAndTheRoadsideThemeChangesAfterFiftyMetres()
	{
		GameRun.StartMatch(1);
		GameCameraInfo camera = MonoSingleton<GameCameraInfo>.Instance;
		float lowest = float.MaxValue;
		float highest = float.MinValue;
		foreach (TrackTile tile in Launcher.OnScreen<TrackTile>())
		{
			lowest = Mathf.Min(lowest, tile.transform.position.y);
			highest = Mathf.Max(highest, tile.transform.position.y);
		}
		// The tiles must reach below the screen's bottom and above its top, leaving no gap in the
		// track.
		Assert.True(lowest < camera.bottomY && highest > camera.topY);
		Assert.Contains("SideTileBlended0(Clone)", SideTileNames());

		// Sixty metres takes the run past the fifty-metre theme change.
		GameRun.Advance(60f);
		GameRun.Run("wait 0.1");
		Assert.Contains("SideTileBlended1(Clone)", SideTileNames());
		Assert.DoesNotContain("SideTileBlended0(Clone)", SideTileNames());
	}

	private static List<string> SideTileNames()
	{
		// On-screen side tiles are copies, hence the "(Clone)" suffix on the names checked.
		return Launcher.OnScreen<TrackSideTile>().ConvertAll(delegate(TrackSideTile tile) { return tile.name; });
	}

	[Fact]
	public void TheFirstCrashEndsTheMatchWithScoreBestRecordAndMedal()
	{
		GameRun.StartMatch(3);
		// Drive stops as soon as the mode leaves Normal, so with seed 3 the run ends in a crash
		// within the time.
		GameRun.Drive(60f);
		int score = GameRun.game.score;
		Assert.True(score >= 25);
		string status = Launcher.Status();
		Assert.Contains("mode GameOver", status);
		Assert.Contains("dialogs [GameOver]", status);
		// The score is listed twice, as score and as best, since on a first launch the record
		// equals it.
		Assert.Contains("labels [FirstGroupGame: GER - POR, " + score + ", " + score + ", Bronze", status);
		Assert.Equal(score, PlayerPrefs.GetInt("LocalRecord"));
		// record:True because the first launch had no earlier record.
		Assert.Equal("LevelEnd score:" + score + " record:True", lastEvent);
		Assert.True(Ads.shown);
		Assert.True(MonoSingleton<EffectsRegistry>.Instance.splashWhite.gameObject.activeSelf);
		GameRun.Run("tap rate", "tap share");
		// The last two events are the buttons' names, in tap order.
		Assert.Equal(new string[] { "ButtonRate", "ButtonShare" }, events.GetRange(events.Count - 2, 2));

		GameRun.Run("tap restart");
		// Without steering the new run crashes at 0. The event shows no record, and the old best
		// stays in the status.
		GameRun.Run("wait 10");
		Assert.Contains("best " + score + " ", Launcher.Status());
		Assert.Equal("LevelEnd score:0 record:False", lastEvent);
	}

	[Fact]
	public void RestartPlaysAgainFromTheStartAndMenuReturnsToTheLogo()
	{
		GameRun.StartMatch(1);
		// One tap left and no further steering ends the run in game over within 10 s.
		GameRun.Run("tap left", "wait 10");
		Assert.Equal(GameController.Mode.GameOver, GameRun.game.mode);

		string status = GameRun.Run("tap restart");
		Assert.Contains("mode Normal | score 0 | best", status);
		Assert.Contains("lane 1 | dialogs [Hud]", status);
		Assert.Contains("opponents []", status);
		Assert.Contains(Launcher.OnScreen<AudioSource>(), delegate(AudioSource source) { return source.isPlaying && source.clip.name == "Button"; });
		// Restart puts the car back at x 0, y -0.7.
		Assert.Equal(-0.7f, GameRun.player.cachedTransform.position.y, 3);
		Assert.Equal(0f, GameRun.player.cachedTransform.position.x, 3);

		GameRun.Run("wait 10");
		status = GameRun.Run("tap menu");
		Assert.Contains("mode NotStarted", status);
		Assert.Contains("dialogs [Logo]", status);
		Assert.Contains("mode Normal", GameRun.Run("tap play", "wait 0.5"));
	}

	[Fact]
	public void PauseAndBackgroundStopTimeUntilResume()
	{
		GameRun.Launch(1, true);
		float time = Time.time;
		// While backgrounded, Time.time does not advance; after foreground, timeScale is back to
		// 1.
		GameRun.Run("background", "wait 1", "foreground");
		Assert.Equal(time, Time.time);
		Assert.Equal(1f, Time.timeScale);
		GameRun.Run("tap close", "tap play", "wait 1.5");

		float y = GameRun.player.cachedTransform.position.y;
		Assert.Contains("dialogs [Hud, Pause]", GameRun.Run("tap pause", "wait 1"));
		Assert.Equal(y, GameRun.player.cachedTransform.position.y);
		GameRun.Run("tap resume", "wait 0.2");
		Assert.True(GameRun.player.cachedTransform.position.y > y);

		y = GameRun.player.cachedTransform.position.y;
		// Going to the background mid-match opens the Pause dialog, which stays open after
		// foreground until resume.
		Assert.Contains("dialogs [Hud, Pause]", GameRun.Run("background", "wait 1", "foreground", "wait 1"));
		Assert.Equal(y, GameRun.player.cachedTransform.position.y);
		Assert.Contains("dialogs [Hud]", GameRun.Run("tap resume", "wait 0.2"));
		Assert.True(GameRun.player.cachedTransform.position.y > y);
	}

	[Fact]
	public void ScoreSignsInAndShowsTheLeaderboardAndARefusedSignInIsAskedAgainOnlyByTheButton()
	{
		GameRun.StartMatch(1);
		GameRun.Drive(30f);
		int best = GameRun.game.score;
		try
		{
			GPGSocial.refuseSignIn = true;
			// With sign-in refused, tap score logs the button event and the refusal but shows no
			// leaderboard.
			string log = GameRun.Log(delegate { GameRun.Run("tap score"); });
			Assert.Contains("ButtonScore", log);
			Assert.Contains("sign-in refused", log);
			Assert.DoesNotContain("Leaderboard", log);

			// A restart and the next game over do not ask for sign-in again.
			log = GameRun.Log(delegate { GameRun.Run("tap restart", "wait 10"); });
			Assert.DoesNotContain("sign-in", log);
		}
		finally
		{
			// The flag is static and shared by all tests, so it is reset even when an assert
			// fails.
			GPGSocial.refuseSignIn = false;
		}
		string shown = GameRun.Log(delegate { GameRun.Run("tap score"); });
		Assert.True(Social.localUser.authenticated);
		// Once signed in, the leaderboard lists the best score at rank 1.
		Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID: 1. Local Player " + best, shown);
	}
}
