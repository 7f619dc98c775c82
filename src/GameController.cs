/*
 * Holds the game mode and score and steps a round through its modes. OnReset sets NotStarted,
 * StartGame sets GetReady, GetReadyFinished sets Normal and starts both spawners, and
 * OnPlayerCarCrash sets GameOver. StartGame, GetReadyFinished and ScoredOneCar throw when called
 * in the wrong mode, so callers must keep this order. Restart and ShowMenu both run the reset list
 * and update TrackGenerator, and only Restart then starts a new round.
 */
using UnityEngine;

public class GameController : MonoSingleton<GameController>
{
	public enum Mode { NotStarted, GetReady, Normal, GameOver, }

	public Mode mode { get; private set; }
	public int score { get; private set; }

	int lastScore;
	/// <summary>
	/// As initialised, StartGame skips the get-ready dialog and calls GetReadyFinished directly.
	/// </summary>
	bool m_getReadyShown = true;
	/// <summary>
	/// Highest Y of any reported crash. EnemyCar.WillCrashWithPlayer ignores cars more than one
	/// unit above it.
	/// </summary>
	public float upperCrashY { get; private set; }

	public override void Init()
	{
		base.Init();

		Application.targetFrameRate = 60;
		Shader.WarmupAllShaders();
		Ads.Init();
		Ads.Show( true );

		OnReset();
	}

	void Start()
	{
		// GetInt returns 0 for a missing key, so the team selection opens only until the flag is
		// stored.
		if ( PlayerPrefs.GetInt( "AppFirstLaunch" ) == 0 )
		{
			DialogsRegistry dialogs = MonoSingleton<DialogsRegistry>.Instance;
			dialogs.logoDialog.Hide();
			dialogs.teamSelectDialog.Show();
			PlayerPrefs.SetInt( "AppFirstLaunch", 1 );
		}
	}

	void OnReset()
	{
		mode = Mode.NotStarted;
		score = 0;
		lastScore = 0;
		Time.timeScale = 1;
		MonoSingleton<PlayerCar>.Instance.Activate();
		upperCrashY = 0;

		AudioPlayer audio = MonoSingleton<AudioPlayer>.Instance;
		audio.StopAmbienceSFX();
		audio.PlayBackgroundMusic();
	}

	internal void StartGame()
	{
		if ( mode != Mode.NotStarted ) { throw new System.ApplicationException( "Bad mode " + mode ); }

		TeamsManager.ETeams selectedTeam = MonoSingleton<DialogsRegistry>.Instance.teamSelectDialog.selectedTeam;
		MonoSingleton<PlayersManager>.Instance.UpdateEnemyPlayers( selectedTeam );


		TourSign tourSign = MonoSingleton<EnemyCarGenerator>.Instance.tourSign;
		tourSign.Show();
		tourSign.GenerateTourInfo( TeamsManager.EGames.FirstGroupGame );
		tourSign.PlaceOnField();

		MonoSingleton<Analytics>.Instance.OnLevelStart();
		MonoSingleton<DialogsRegistry>.Instance.hudLayerDialog.Show();

		mode = Mode.GetReady;
		MonoSingleton<PlayerCar>.Instance.OnStartGame();

		AudioPlayer audio = MonoSingleton<AudioPlayer>.Instance;
		audio.MuteBackgroundMusic();
		audio.PlayOvationsSfx();
		audio.PlayAmbienceSFX( 0 );

		if ( !m_getReadyShown )
		{
			MonoSingleton<DialogsRegistry>.Instance.getReadyDialog.Show();
			m_getReadyShown = true;
		}
		else
		{
			GetReadyFinished();
		}

		Ads.Hide();
	}

	internal void GetReadyFinished()
	{
		if ( mode != Mode.GetReady ) { throw new System.ApplicationException( "Bad mode " + mode ); }
		if ( MonoSingleton<DialogsRegistry>.Instance.getReadyDialog.gameObject.activeSelf )
		{
			MonoSingleton<DialogsRegistry>.Instance.getReadyDialog.Hide();
		}

		mode = Mode.Normal;
		MonoSingleton<EnemyCarGenerator>.Instance.StartSpawning();
		MonoSingleton<TrackSidesGenerator>.Instance.StartSpawning();
	}

	internal void OnCarCrash( Vector3 pos )
	{
		float posY = pos.y;
		// Only ever raised, so it keeps the maximum crash Y since the last reset.
		if ( posY > upperCrashY )
		{
			upperCrashY = posY;
		}
	}

	internal void OnPlayerCarCrash()
	{
		// The guard makes repeated player crashes after game over do nothing.
		if ( mode != Mode.Normal ) return;

		OnCarCrash( MonoSingleton<PlayerCar>.Instance.cachedTransform.position );
		MonoSingleton<PlayerCar>.Instance.ball.OnBallLost();
		// The record flag compares the final score with the stored best before anything else runs.
		MonoSingleton<Analytics>.Instance.OnLevelOver( score, score > MonoSingleton<GameStatistics>.Instance.bestRecord );

		mode = Mode.GameOver;

		Ads.Show( true );

		MonoSingleton<EffectsRegistry>.Instance.splashWhite.Run( null );
		MonoSingleton<DialogManager>.Instance.CloseAllDialogs();
		MonoSingleton<DialogsRegistry>.Instance.gameOverDialog.Show();

		AudioPlayer audio = MonoSingleton<AudioPlayer>.Instance;
		audio.StopAmbienceSFX();
		audio.PlayBackgroundMusic();
	}

	internal void Restart()
	{
		MonoSingleton<ResettableObjectList>.Instance.ProcessReset();
		MonoSingleton<TrackGenerator>.Instance.Update();
		StartGame();
	}

	internal void ShowMenu()
	{
		MonoSingleton<ResettableObjectList>.Instance.ProcessReset();
		MonoSingleton<TrackGenerator>.Instance.Update();
	}

	internal void OnPause()
	{
		// A time scale of 0 freezes physics and time-scaled updates until OnUnpause sets it back
		// to 1.
		Time.timeScale = 0;
		MonoSingleton<DialogsRegistry>.Instance.pauseDialog.Show();
		MonoSingleton<PlayerCar>.Instance.MuteEngineAudio();
	}

	internal void OnUnpause()
	{
		Time.timeScale = 1;
		MonoSingleton<PlayerCar>.Instance.ActivateEngineAudio();
	}

	internal void ScoredOneCar()
	{
		if ( mode != Mode.Normal ) throw new System.ApplicationException( "Bad mode " + mode );

		score++;
		AudioPlayer audio = MonoSingleton<AudioPlayer>.Instance;
		audio.PlayScoreCarSfx();

		// The integer Range excludes 71, so the gap is 30 to 70, and it is rolled afresh on each
		// score. Example: with lastScore 0 and a roll of 45, ovations play at score 46.
		if ( score > lastScore + UnityEngine.Random.Range( 30, 71 ) )
		{
			audio.PlayOvationsSfx();
			lastScore = score;
		}

		// The first medal's required score sets the ambience cues, using integer halving. Example:
		// 25 switches to track 1 at 12 and to track 2 at 25.
		int desiredScore = MonoSingleton<DialogsRegistry>.Instance.gameOverDialog.m_medalDescriptions[ 0 ].requiredScore;
		if ( score == desiredScore / 2 ) {
			audio.PlayAmbienceSFX( 1 );
		} else if ( score == desiredScore ) {
			audio.PlayAmbienceSFX( 2 );
		}

		MonoSingleton<PlayerCar>.Instance.IncreaseForwardSpeed( 0.03f );
	}

	protected void OnApplicationPause( bool paused )
	{
		if ( paused )
		{
			// Pausing while the app is in the background applies only during play or get-ready,
			// not on menus or game over.
			if ( mode == Mode.Normal || mode == Mode.GetReady )
			{
				OnPause();
			}
		}
	}
}
