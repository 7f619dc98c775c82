/*
 * Drives the player's car with a forward force on its rigidbody, lane changes made by editing its
 * position directly, and crash detection. OnReset, called from Init, deactivates the car, parks it
 * in the middle lane and points the force backward. Activate shows the car and starts the engine
 * sound, and OnStartGame turns the force forward. Each FixedUpdate then steers toward m_targetX
 * and pushes the car. A contact ahead of the car switches it to Crash mode, which stops steering
 * and forcing and notifies GameController; MoveLeft and MoveRight only change the target lane.
 */
using UnityEngine;

public class PlayerCar : MonoSingleton<PlayerCar>
{
	private enum Mode
	{
		Normal,
		Crash
	}

	private const string FORWARD_ANIMATION_NAME = "RunningForward";

	private const string BACKWARD_ANIMATION_NAME = "RunningBackward";

	public const float GAMEPLAY_ANIM_CLIP_FPS = 12f;

	public const float GAME_OVER_ANIM_CLIP_FPS = 3f;

	public const float CAR_LENGTH = 0.31f;

	/// <summary>
	/// Within this distance of the target x the car snaps onto it instead of stepping.
	/// </summary>
	private const float m_movementEpsilon = 0.05f;

	public const int MASS_MULTIPLIER = 3;

	[SerializeField]
	private float m_shiftSpeed;

	[SerializeField]
	private float m_startSpeed;

	[SerializeField]
	private float m_maxSpeed;

	private float m_speed;

	[SerializeField]
	private VolumeTween m_engineAudio;

	[SerializeField]
	private AudioSource m_changeLaneAudioSource;

	[SerializeField]
	private AudioSource m_changeDirectionAudioSource;

	[SerializeField]
	private Shadow m_shadowPrefab;

	private Shadow shadow;

	public Ball ball;

	private int m_targetLaneIndex;

	private float m_targetX;

	[SerializeField]
	private Rigidbody2D m_rigidbody;

	[SerializeField]
	private Transform m_transform;

	private Mode m_mode;

	private Vector2 m_force;

	private float initialMass;

	public float levelStartPos_y;

	/// <summary>
	/// One animator per EPlayersParts entry, indexed by that enum, so UpdateSkin expects its array
	/// in the same order.
	/// </summary>
	[SerializeField]
	private tk2dSpriteAnimator[] spriteAnimators = new tk2dSpriteAnimator[(int)PlayersManager.EPlayersParts.NumberOfParts];

	public int targetLaneIndex
	{
		get
		{
			return m_targetLaneIndex;
		}
	}

	public Transform cachedTransform
	{
		get
		{
			return m_transform;
		}
	}

	public Rigidbody2D cachedRigidbody
	{
		get
		{
			return m_rigidbody;
		}
	}

	public void IncreaseForwardSpeed(float value)
	{
		// The limit is checked before adding, so speed can end above the maximum by up to one
		// increment, e.g. max 10, speed 9.5, value 1 gives 10.5.
		if (!(m_speed >= m_maxSpeed))
		{
			m_speed += value;
			CalculateMovementForce();
		}
	}

	private void CalculateMovementForce()
	{
		float force = PhysicsExtensions.ForceBySpeedAndDrag(m_speed, m_rigidbody);
		m_force = new Vector2(0f, force);
	}

	/// <summary>
	/// Keeps the force's size and sets only its sign. Backward also freezes rotation through
	/// fixedAngle; forward lets the body rotate again.
	/// </summary>
	private void ReverseMovement(bool forward)
	{
		if (forward)
		{
			m_force.y = Mathf.Abs(m_force.y);
			m_rigidbody.fixedAngle = false;
		}
		else
		{
			m_force.y = -Mathf.Abs(m_force.y);
			m_rigidbody.fixedAngle = true;
		}
	}

	public override void Init()
	{
		base.Init();
		Input.simulateMouseWithTouches = true;
		initialMass = m_rigidbody.mass;
		// One shadow is created per Init and follows this transform. The animation helpers below
		// drive its animator along with the body parts.
		shadow = (Shadow)Object.Instantiate(m_shadowPrefab);
		shadow.AttachAndInit(m_transform);
		OnReset();
	}

	private void Start()
	{
		TeamSelectDialog teamSelectDialog = MonoSingleton<DialogsRegistry>.Instance.teamSelectDialog;
		// The team saved under "PlayerTeam" (default 0) is applied only if it differs from the
		// dialog's current choice.
		TeamsManager.ETeams savedTeam = (TeamsManager.ETeams)PlayerPrefs.GetInt("PlayerTeam", 0);
		if (teamSelectDialog.selectedTeam != savedTeam)
		{
			teamSelectDialog.SetMainPlayer(savedTeam);
		}
	}

	protected void OnReset()
	{
		m_mode = Mode.Normal;
		m_speed = m_startSpeed;
		// The car stays inactive until Activate is called.
		gameObject.SetActive(false);
		m_rigidbody.velocity = Vector2.zero;
		m_rigidbody.mass = initialMass;
		m_targetLaneIndex = 1;
		m_targetX = MonoSingleton<LevelSettings>.Instance.LaneOffset(m_targetLaneIndex);
		CalculateMovementForce();
		// Before play starts the force points backward with the backward animation; OnStartGame
		// reverses both.
		ReverseMovement(false);
		PlayOrStopAnimation(true, BACKWARD_ANIMATION_NAME);
		ball.OnReset();
	}

	/// <summary>
	/// Moves posX toward a larger target by m_shiftSpeed per fixed step and clamps it so it never
	/// overshoots. For example, speed 5 and a 0.02 step move 0.1 per call.
	/// </summary>
	private void ProcessUpdateMoveRight(ref float posX, float targetX)
	{
		if (posX < targetX)
		{
			posX += m_shiftSpeed * Time.fixedDeltaTime;
		}
		if (posX >= targetX)
		{
			posX = targetX;
		}
	}

	private void ProcessLeftRightMovement()
	{
		float posX = m_transform.position.x;
		if (posX < m_targetX - m_movementEpsilon)
		{
			// The tilt toward the target is set only while the car is more than half a lane width
			// away from it.
			if (posX < m_targetX - MonoSingleton<LevelSettings>.Instance.laneWidthMeters / 2f)
			{
				m_transform.up = Vector3.up + new Vector3(0.5f, 0f, 0f);
			}
			ProcessUpdateMoveRight(ref posX, m_targetX);
		}
		else if (posX > m_targetX + m_movementEpsilon)
		{
			if (posX > m_targetX + MonoSingleton<LevelSettings>.Instance.laneWidthMeters / 2f)
			{
				m_transform.up = Vector3.up + new Vector3(-0.5f, 0f, 0f);
			}
			// Mirrors the values so the rightward stepper can move left. Moving from 0 to -1
			// becomes moving from 0 to 1, then the sign is restored.
			posX = -posX;
			ProcessUpdateMoveRight(ref posX, -m_targetX);
			posX = -posX;
		}
		else
		{
			posX = m_targetX;
		}
		// The clamp keeps the car between the outer lanes even if physics has pushed it beyond
		// them.
		if (posX < MonoSingleton<LevelSettings>.Instance.leftmostCarPos)
		{
			posX = MonoSingleton<LevelSettings>.Instance.leftmostCarPos;
		}
		else if (posX > MonoSingleton<LevelSettings>.Instance.rightmostCarPos)
		{
			posX = MonoSingleton<LevelSettings>.Instance.rightmostCarPos;
		}
		m_transform.position = m_transform.position.NewX(posX);
	}

	protected void FixedUpdate()
	{
		if (m_mode == Mode.Normal)
		{
			ProcessLeftRightMovement();
			// The force acts at the car's front, half of CAR_LENGTH ahead of its centre in local
			// space, converted to world space.
			Vector2 forcePosition = new Vector2(0f, CAR_LENGTH / 2f);
			forcePosition = m_transform.TransformPoint(forcePosition);
			m_rigidbody.AddForceAtPosition(m_force, forcePosition);
		}
	}

	private void SetMoveToLane(int laneIndex)
	{
		m_targetLaneIndex = laneIndex;
		m_targetX = MonoSingleton<LevelSettings>.Instance.LaneOffset(laneIndex);
		m_changeLaneAudioSource.clip = MonoSingleton<AudioPlayer>.Instance.GetLaneChangeSfx();
		m_changeLaneAudioSource.Play();
	}

	public void MoveLeft()
	{
		if (m_mode == Mode.Normal && m_targetLaneIndex > 0)
		{
			SetMoveToLane(m_targetLaneIndex - 1);
		}
	}

	public void MoveRight()
	{
		if (m_mode == Mode.Normal && m_targetLaneIndex < 2)
		{
			SetMoveToLane(m_targetLaneIndex + 1);
		}
	}

	public void OnStartGame()
	{
		levelStartPos_y = m_transform.localPosition.y;
		ReverseMovement(true);
		SwitchAnimationToForward();
		m_changeDirectionAudioSource.Play();
	}

	protected void OnCollisionEnter2D(Collision2D coll)
	{
		// CollisionController hears about every collision, even in Crash mode.
		MonoSingleton<CollisionController>.Instance.OnCollision(gameObject, coll);
		if (m_mode == Mode.Normal)
		{
			ContactPoint2D contactPoint = coll.contacts[0];
			// Only a first contact with a larger world y than the car counts as a crash; contacts
			// level with or behind it leave Normal mode in place.
			if (contactPoint.point.y > m_transform.position.y)
			{
				m_mode = Mode.Crash;
				MuteEngineAudio();
				// The crashed car is made MASS_MULTIPLIER times heavier than its starting mass.
				m_rigidbody.mass = initialMass * MASS_MULTIPLIER;
				PlayOrStopAnimation(false, FORWARD_ANIMATION_NAME);
				MonoSingleton<GameController>.Instance.OnPlayerCarCrash();
			}
		}
	}

	public void Activate()
	{
		if (m_mode != Mode.Normal)
		{
			// Called while crashed, this throws; OnReset must run first to return to Normal.
			throw new System.ApplicationException("Bad mode " + m_mode);
		}
		gameObject.SetActive(true);
		ActivateEngineAudio();
	}

	public void ActivateEngineAudio()
	{
		m_engineAudio.TransitionPlay();
	}

	public void MuteEngineAudio()
	{
		m_engineAudio.TransitionMute();
	}

	public void UpdateSkin(tk2dSpriteAnimation[] anims)
	{
		// anims needs at least as many entries as there are animators, in EPlayersParts order. A
		// null entry stops and hides that part.
		for (int i = 0; i < spriteAnimators.Length; i++)
		{
			tk2dSpriteAnimation anim = anims[i];
			if (anim != null)
			{
				if (!spriteAnimators[i].gameObject.activeSelf)
				{
					spriteAnimators[i].gameObject.SetActive(true);
				}
				spriteAnimators[i].Library = anim;
				spriteAnimators[i].Play(BACKWARD_ANIMATION_NAME);
			}
			else
			{
				spriteAnimators[i].Stop();
				spriteAnimators[i].gameObject.SetActive(false);
			}
		}
	}

	private void PlayOrStopAnimation(bool play, string animationName)
	{
		foreach (tk2dSpriteAnimator animator in spriteAnimators)
		{
			if (animator.gameObject.activeSelf)
			{
				if (play)
				{
					animator.Play(animationName);
					continue;
				}
				animator.Stop();
				// Stopping leaves each visible part, and the shadow, on frame 1.
				animator.SetFrame(1);
			}
		}
		if (shadow.spriteAnimator.gameObject.activeSelf)
		{
			if (play)
			{
				shadow.spriteAnimator.Play(animationName);
				return;
			}
			shadow.spriteAnimator.Stop();
			shadow.spriteAnimator.SetFrame(1);
		}
	}

	private void SwitchAnimationToForward()
	{
		foreach (tk2dSpriteAnimator animator in spriteAnimators)
		{
			if (animator.gameObject.activeSelf)
			{
				animator.Play(FORWARD_ANIMATION_NAME);
			}
		}
		if (shadow.spriteAnimator.gameObject.activeSelf)
		{
			shadow.spriteAnimator.Play(FORWARD_ANIMATION_NAME);
		}
	}
}
