using UnityEngine;

/// <summary>
/// A full-screen flash fading out on real time, so it runs while the game is paused.
/// </summary>
public class SplashEffect : MonoBehaviour
{
	[SerializeField] private tk2dSprite m_sprite;
	[SerializeField] private float m_duration;

	private float m_startTime;
	private System.Action m_onFinished;

	public void Run(System.Action onFinished)
	{
		m_onFinished = onFinished;
		m_startTime = Time.realtimeSinceStartup;
		m_sprite.color = m_sprite.color.NewAlpha(1f);
		gameObject.SetActive(true);
	}

	private void Update()
	{
		float alpha = 1f - (Time.realtimeSinceStartup - m_startTime) / m_duration;
		if (alpha > 0f)
		{
			m_sprite.color = m_sprite.color.NewAlpha(alpha);
			return;
		}

		gameObject.SetActive(false);
		System.Action onFinished = m_onFinished;
		m_onFinished = null;
		if (onFinished != null)
		{
			onFinished();
		}
	}
}
