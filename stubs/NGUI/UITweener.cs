// Stand-in for NGUI's UITweener: moves a factor between 0 and 1 over a duration, through an easing curve, and reports the end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		BounceIn,
		BounceOut
	}

	public Method method = Method.Linear;
	public float duration = 1f;
	/// <summary>
	/// When both are set, the finished tween sends callWhenFinished to eventReceiver with itself
	/// as the argument.
	/// </summary>
	public GameObject eventReceiver;
	public string callWhenFinished;

	[SerializeField]
	private AnimationOrTween.Direction m_direction = AnimationOrTween.Direction.Forward;
	[SerializeField]
	private float m_factor;

	public AnimationOrTween.Direction direction
	{
		get { return m_direction; }
	}

	/// <summary>
	/// Sets the direction and enables the tween. The factor is not reset: it moves on from where
	/// it is toward 1 (forward) or 0 (reverse).
	/// </summary>
	public void Play(bool forward)
	{
		m_direction = forward ? AnimationOrTween.Direction.Forward : AnimationOrTween.Direction.Reverse;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	protected void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		bool finished;
		if (m_direction == AnimationOrTween.Direction.Forward)
		{
			m_factor += step;
			finished = m_factor >= 1f;
			if (finished)
			{
				m_factor = 1f;
			}
		}
		else
		{
			m_factor -= step;
			finished = m_factor <= 0f;
			if (finished)
			{
				m_factor = 0f;
			}
		}

		OnUpdate(Curve(m_factor));

		if (finished)
		{
			// Disabled before the message, so a receiver may play the tween again.
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Applies the tween at value, the factor through the method's curve (0 at from, 1 at to).
	/// </summary>
	protected abstract void OnUpdate(float value);

	/// <summary>
	/// Maps a factor in 0..1 to 0..1. BounceOut reaches 1 at a third, dips to two thirds at two
	/// thirds and lands on 1 at the end; BounceIn is its mirror.
	/// </summary>
	private float Curve(float t)
	{
		switch (method)
		{
			case Method.EaseIn:
				return t * t;
			case Method.EaseOut:
				return t * (2f - t);
			case Method.EaseInOut:
				return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case Method.BounceIn:
				return 1f - BounceOut(1f - t);
			case Method.BounceOut:
				return BounceOut(t);
			default:
				return t;
		}
	}

	private static float BounceOut(float t)
	{
		return 1f - (float)System.Math.Abs(System.Math.Cos(t * 1.5 * System.Math.PI)) * (1f - t);
	}
}
