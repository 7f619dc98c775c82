/*
 * Keeps this object at a fixed height above a target, and only ever moves it one way: downward
 * before the game starts and upward once it has.
 */
using UnityEngine;

public class FollowTargetY : MonoBehaviour
{
    [SerializeField] private Transform m_target;
    [SerializeField] private int m_maxYOffsetPixels;

    private Transform m_transform;

    private float m_maxYOffsetMeters;
    private float m_cameraBottomOffset;

	private GameController gameController;

    protected void Awake()
    {
        m_transform = transform;
        // The pixel offset is converted once in Awake, so changing m_maxYOffsetPixels later has no
        // effect.
        m_maxYOffsetMeters = MonoSingleton<GameCameraInfo>.Instance.PixelsToMeters(m_maxYOffsetPixels);

        m_cameraBottomOffset = MonoSingleton<GameCameraInfo>.Instance.screenHalfHeightMeters;
		gameController = MonoSingleton<GameController>.Instance;
    }

    protected void LateUpdate()
    {
		// Follows target on Y axis. Moves only in one direction - top down or bottom up.
        float newY = m_target.position.y - m_maxYOffsetMeters + m_cameraBottomOffset;
		bool isPreGame = gameController.mode == GameController.Mode.NotStarted;
		// Example: target at y 10, offset 3 and half height 5 give newY 12. If this object is the
		// camera, the target then sits 3 above its bottom edge.
		if (isPreGame ? m_transform.position.y > newY : m_transform.position.y < newY)
        {
            m_transform.position = m_transform.position.NewY(newY);
        }
    }
}
