/*
 * Bobs the ball in front of the player car using a TweenPosition whose finish callback,
 * OnTweenComlete, is wired up in Awake. After a forward leg the target height is re-rolled and
 * Play receives false; after a reverse leg it receives true. This makes the ball swing between 0
 * and a random offset. The first leg that completes starts the game if it has not started yet.
 * OnBallLost detaches the ball and gives it a Rigidbody2D, and OnReset removes that body and
 * parents the ball back to the car.
 */
using System.Linq;
using UnityEngine;

public class Ball : MonoBehaviour
{
    [SerializeField] private UITweener.Method tweenerMethod;
    [SerializeField] private float tweenerDuration;
    [SerializeField] private float minOffset_y;
    [SerializeField] private float maxOffset_y;
    [SerializeField] private Transform m_transform;

    [SerializeField] private TweenPosition m_tweenPosition;

	[SerializeField] private tk2dSpriteAnimator[] spriteAnimators;

    private void Awake()
    {
		m_tweenPosition.eventReceiver = gameObject;
		m_tweenPosition.callWhenFinished = "OnTweenComlete";
        m_tweenPosition.method = tweenerMethod;
		m_tweenPosition.duration = tweenerDuration;
    }

	public void OnReset()
	{
		// Do not fall through the scene
		Rigidbody2D r = GetComponent<Rigidbody2D>();
		// The ball has a body after OnBallLost added one.
		if (r != null)
		{
			Destroy(rigidbody2D);
		}

		m_transform.parent = MonoSingleton<PlayerCar>.Instance.cachedTransform;
		m_transform.localPosition = new Vector3(0, -0.5f, 0);
		m_transform.localEulerAngles = Vector3.zero;
		m_tweenPosition.enabled = false;
	}

    private void OnTweenComlete()
    {
		GameController game = MonoSingleton<GameController>.Instance;
        if (game.mode == GameController.Mode.NotStarted)
        {
            game.StartGame();
        }

        bool overrideFrom = true;
        if (m_tweenPosition.direction == AnimationOrTween.Direction.Forward)
        {
            m_tweenPosition.from.y = 0f;
            m_tweenPosition.to.y = Random.Range(minOffset_y, maxOffset_y);
            overrideFrom = false;
        }

        // After each leg Random.Range(0,4) returns 0 in about one case in four, so roughly a
        // quarter of legs also play a ball sound.
        m_tweenPosition.Play(overrideFrom);

		// Randomly play ball sound
		if (Random.Range(0,4) == 0)
			MonoSingleton<AudioPlayer>.Instance.PlayBallSfx();
    }

    public void PassToPlayer()
    {
        // The tween starts from the ball's current height, so it moves back to the car's line
        // without a jump.
        m_tweenPosition.from.y = m_transform.localPosition.y;
        m_tweenPosition.to.y = 0;

        m_tweenPosition.PlayForward();

		foreach (var component in spriteAnimators)
		{
			component.Play("RunningForward");
		}

		MonoSingleton<AudioPlayer>.Instance.PlayBallSfx();
    }

    public void OnBallLost()
    {
		m_tweenPosition.enabled = false;

        m_transform.parent = null;

		foreach (var component in spriteAnimators)
		{
			component.Stop();
		}

		// Make the ball react on physics
		Rigidbody2D r = gameObject.AddComponent<Rigidbody2D>();
		// The ball's mass is a third of the car's, so a car of 3 gets a ball of 1.
		r.mass = MonoSingleton<PlayerCar>.Instance.cachedRigidbody.mass / 3;
    }
}
