/*
 * Removes its object once it has moved more than behindCameraYOffset out of the camera's view.
 */
using UnityEngine;

public class DespawnSpriteOnBehindCamera : MonoBehaviour
{
    public float behindCameraYOffset;

    private Transform m_thisTransform;

    private GameController gameController;


    private void Awake()
    {
        m_thisTransform = transform;
    }

	private void Start()
	{
		gameController = MonoSingleton<GameController>.Instance;
	}

    private void Update()
    {
		bool isPreGame = gameController.mode == GameController.Mode.NotStarted;
        // Before the game starts the top edge is tested, and afterwards the bottom edge. For
        // example, with bottomY 10 and offset 2, an object at y 7.9 is despawned.
        if (isPreGame ? MonoSingleton<GameCameraInfo>.Instance.topY < m_thisTransform.position.y - behindCameraYOffset : 
						MonoSingleton<GameCameraInfo>.Instance.bottomY > m_thisTransform.position.y + behindCameraYOffset )
        {
            Pool.DespawnOrDelete(gameObject);
        }
    }
}
