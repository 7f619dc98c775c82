using UnityEngine;

/// <summary>
/// Analytics that will be run by the monosingelton
/// </summary>
public class Analytics : MonoSingleton<Analytics>
{
	/// <summary>
	/// Inits the analytics module.
	/// </summary>
	public override void Init()
	{
		// The returned instance is discarded. The call is made here so the Flurry instance is
		// obtained at init.
		FlurryAnalytics.Instance();
	}

	#region EVENT METHODS
	/// <summary>
	/// Called when [level start].
	/// </summary>
	public void OnLevelStart()
	{
		FlurryAnalytics.Instance().LogEvent("LevelStart");
	}

	/// <summary>
	/// Called when [level over].
	/// </summary>
	/// <param name="score">The score.</param>
	/// <param name="newRecord">if set to <c>true</c> [new record].</param>
	public void OnLevelOver(int score, bool newRecord)
	{
		// Parameters go as "key:value" strings. For example, score 120 with a record gives
		// "score:120" and "record:True".
		FlurryAnalytics.Instance().LogEvent("LevelEnd", new string[] { "score:" + score, "record:" + newRecord }, false);
	}

	/// <summary>
	/// Called when [rate button press].
	/// </summary>
	public void OnRateButtonPress()
	{
		FlurryAnalytics.Instance().LogEvent("ButtonRate");
	}

	/// <summary>
	/// Called when [score button press].
	/// </summary>
	public void OnScoreButtonPress()
	{
		FlurryAnalytics.Instance().LogEvent("ButtonScore");
	}

	/// <summary>
	/// Called when [share button press].
	/// </summary> 
	public void OnShareButtonPress()
	{
		FlurryAnalytics.Instance().LogEvent("ButtonShare");
	}
	#endregion
}
