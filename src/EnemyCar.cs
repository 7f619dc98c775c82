/*
 * Drives one enemy car. In Normal mode it pushes the car down the screen with a fixed force. It
 * switches to Crash on any collision, or after game over once it comes within one unit of the
 * player's height, and it then keeps turning to face the player car. Crashes are passed on to
 * CollisionController and GameController. A car that drops below the camera's bottom edge counts
 * one point while the game is in Normal mode. Awake caches components and the force once, and
 * OnSpawn resets the per-life state.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(AudioSource))]
public class EnemyCar : MonoBehaviour {

    private const string SPRITE_ANIMATION_NAME = "RunningBackward";
    private enum Mode {
        Normal,
        Brakes,
        Crash,
    }

    [SerializeField]
    private tk2dSpriteAnimator[] spriteAnimators = new tk2dSpriteAnimator[(int)PlayersManager.EPlayersParts.NumberOfParts];

    private PlayerCar playerCar;

    public TeamsManager.ETeams team;
    public TeamsManager.EGames kindOfGame;

    public Transform cachedTransform {     get { return m_transform;      }        }

    [SerializeField]
    private float m_speed;
    [SerializeField]
    private AudioSource m_brakesAudio;
    [SerializeField]
    private float m_hornProbability;
    [SerializeField]
    private AudioSource m_hornAudio;

    private Rigidbody2D m_rigidbody;
    private AudioSource m_audioSource;
    public Transform m_transform;
    private bool m_scored;
    private Vector2 m_force;
    private float initialMass;
    [HideInInspector]
    public Shadow m_shadow;
    private Mode m_mode;

    /// <summary>
    /// EnemyCarGenerator takes the largest of these values over all prefabs to size its spacing.
    /// </summary>
    public float GetSpriteSizeMeters() { return 0.31f; }
	
	/// <summary>
	/// The force points along negative y, so the car moves down the screen. It is computed once in
	/// Awake, so later changes to m_speed have no effect.
	/// </summary>
	private void CalculateMovementForce() {
        float forwardForce = PhysicsExtensions.ForceBySpeedAndDrag(m_speed, m_rigidbody);
        m_force = new Vector2(0.0f, -forwardForce);
	}


    protected void Awake() {
        playerCar = MonoSingleton<PlayerCar>.Instance;
        m_rigidbody = rigidbody2D;
        m_audioSource = audio;
        initialMass = m_rigidbody.mass;
        CalculateMovementForce();
    }


    protected void OnSpawn() {        
        m_mode = Mode.Normal;
        m_audioSource.enabled = false;
        m_brakesAudio.enabled = false;
        m_hornAudio.enabled = false;
        m_scored = false;
        // Undoes the tripled mass that TuneForGameOver sets, so a reused car starts light again.
        m_rigidbody.mass = initialMass;
    }

    protected void FixedUpdate() {
        if (m_mode == Mode.Normal) {
            m_rigidbody.AddForce(m_force);
        }
    }


    /// <summary>
    /// True only when the car is within half a lane of the player's x, above the player, and below
    /// the highest crash plus one unit. Example: with lane width 1 and the player at x 0, the car's
    /// x must lie strictly between -0.5 and 0.5.
    /// </summary>
    private bool WillCrashWithPlayer() {
        Vector3 playerPos = playerCar.cachedTransform.position;
        Vector3 position = m_transform.position;
        float laneWidthHalf = MonoSingleton<LevelSettings>.Instance.laneWidthMeters / 2.0f;
        if (playerPos.x - laneWidthHalf >= position.x) { return false; }
        if (playerPos.x + laneWidthHalf <= position.x) { return false; }
        if (playerPos.y >= position.y) { return false; }
        if (MonoSingleton<GameController>.Instance.upperCrashY + 1.0f <= position.y) { return false;      }
        return true;
    }
    protected void Update () {
        float carY = m_transform.position.y;
        if (m_mode == Mode.Normal) {

            if (MonoSingleton<GameController>.Instance.mode == GameController.Mode.GameOver) {
                // The enabled check means the brake sound starts only once per life.
                if (WillCrashWithPlayer() && m_brakesAudio != null && !m_brakesAudio.enabled) {
                    m_brakesAudio.enabled = true;
                    m_brakesAudio.Play();
                }

                if (m_transform.localPosition.y < playerCar.cachedTransform.localPosition.y + 1)
                {
                    m_mode = Mode.Crash;
                    TuneForGameOver();
                }
            }
        }

        if (m_mode == Mode.Crash) {
            // Atan2 gives the angle from the +x axis, and the extra 90 degrees shifts it. A player
            // straight below (-90°) therefore ends at 0°.
            var dir = playerCar.cachedTransform.position - m_transform.position;
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
            m_transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
            m_transform.localEulerAngles = new Vector3(m_transform.localEulerAngles.x, m_transform.localEulerAngles.y, m_transform.localEulerAngles.z + 90f);
        }

        // m_scored keeps each car to one point per life. The mode check is needed because
        // ScoredOneCar throws outside Normal.
        if (!m_scored && carY < MonoSingleton<GameCameraInfo>.Instance.bottomY) {
            m_scored = true;
            if (MonoSingleton<GameController>.Instance.mode == GameController.Mode.Normal) {
                MonoSingleton<GameController>.Instance.ScoredOneCar();
            }
        }
	}

    protected void OnCollisionEnter2D(Collision2D coll) {
        // Only the first collision in a life adds mass, freezes the animation and plays the crash
        // sound. Later collisions still report to both controllers.
        if (m_mode == Mode.Normal) {
            TuneForGameOver();
            m_audioSource.enabled = true;
            m_audioSource.Play();
        }
        m_mode = Mode.Crash;
        
        // Both cars in a car-to-car hit make this call; CollisionController filters out the
        // duplicate.
        MonoSingleton<CollisionController>.Instance.OnCollision(gameObject, coll);
        MonoSingleton<GameController>.Instance.OnCarCrash(m_transform.position);
	}


    /// <summary>
    /// A null entry in anims stops and hides that part. Otherwise needToRun plays the running clip
    /// at once, or playAutomatically leaves it to start on its own.
    /// </summary>
    public void UpdateSkin(TeamsManager.ETeams currentTeam, tk2dSpriteAnimation[] anims, bool needToRun) {
        team = currentTeam;
        for (int i = 0; i < spriteAnimators.Length; i++) {
            tk2dSpriteAnimation anim = anims[i];
            if (anim != null) {
                if (!spriteAnimators[i].gameObject.activeSelf) {
                    spriteAnimators[i].gameObject.SetActive(true);
                }
                spriteAnimators[i].Library = anim;
                if (!needToRun) {
                    spriteAnimators[i].playAutomatically = true;
                }
                else {
                    spriteAnimators[i].Play(SPRITE_ANIMATION_NAME);
                }
            }
            else {
                spriteAnimators[i].Stop();
                spriteAnimators[i].gameObject.SetActive(false);
            }
        }
    }

    void StopAnimation() {
        foreach (var spriteAnimator in spriteAnimators) {
            spriteAnimator.Stop();
            // Every part and the shadow are frozen on frame index 1, so the crashed car shows a
            // still pose.
            spriteAnimator.SetFrame(1);
        }
        if (m_shadow != null) {
            m_shadow.spriteAnimator.Stop();
            m_shadow.spriteAnimator.SetFrame(1);
        }
    }

    private void TuneForGameOver()
    {
        // Triples the mass, which is restored in OnSpawn, so a crashed car is heavier in any later
        // collisions.
        m_rigidbody.mass = initialMass * 3f;
        StopAnimation();
    }
}
