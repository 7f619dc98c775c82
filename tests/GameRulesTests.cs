using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules of the game's managers, on the launched game.
/// </summary>
public class GameRulesTests
{
	private static FieldInfo Field(string name)
	{
		return typeof(PlayerCar).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
	}

	[Fact]
	public void OnlyAStrictlyHigherScoreIsASavedRecord()
	{
		GameRun.Launch(1, true);
		GameStatistics statistics = MonoSingleton<GameStatistics>.Instance;
		Assert.True(statistics.OnNewScore(5));
		Assert.False(statistics.OnNewScore(5));
		Assert.False(statistics.OnNewScore(4));
		Assert.True(statistics.OnNewScore(6));
		Assert.Equal(6, statistics.bestRecord);
		// Saved to the file: a new launch reads it.
		PlayerPrefs.Reload();
		Assert.Equal(6, PlayerPrefs.GetInt("LocalRecord", 0));
	}

	/// <summary>
	/// The lane bounds are in JobTests.LeftAndRightChangeLaneWithinTheThreeLanes.
	/// </summary>
	[Fact]
	public void TheCarChangesLaneOnlyInNormalMode()
	{
		GameRun.Launch(1, false);
		PlayerCar car = MonoSingleton<PlayerCar>.Instance;
		FieldInfo mode = Field("m_mode");
		mode.SetValue(car, Enum.Parse(mode.FieldType, "Crash"));
		car.MoveLeft();
		car.MoveRight();
		Assert.Equal(1, car.targetLaneIndex);
	}

	[Fact]
	public void SpeedStopsGrowingOnceAtTheMaximum()
	{
		GameRun.Launch(1, false);
		PlayerCar car = MonoSingleton<PlayerCar>.Instance;
		FieldInfo speed = Field("m_speed");
		// Start 1, maximum 2.5.
		car.IncreaseForwardSpeed(1.5f);
		Assert.Equal(2.5f, (float)speed.GetValue(car));
		car.IncreaseForwardSpeed(1f);
		Assert.Equal(2.5f, (float)speed.GetValue(car));
		// The check comes before adding, so the last step may pass the maximum.
		speed.SetValue(car, 2.4f);
		car.IncreaseForwardSpeed(1f);
		Assert.Equal(3.4f, (float)speed.GetValue(car), 4);
	}
}
