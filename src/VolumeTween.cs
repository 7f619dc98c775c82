/*
 * Fades its AudioSource between silence and the volume it had at Awake. It times the fade with
 * real time, so the fade still runs while Time.timeScale is 0. The component enables itself when a
 * fade starts and disables itself once the target volume is reached, so Update runs only during a
 * fade.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class VolumeTween : MonoBehaviour {

	[SerializeField] private float m_time = 0.2f;

	private AudioSource m_source;
	private float m_normalVolume;
	private bool m_increasingVolume;
	private float m_prevTime;

	protected void Awake()
	{
		m_source = audio;
		// The volume set in the editor becomes the fade target, and the source then stays silent
		// until TransitionPlay.
		m_normalVolume = m_source.volume;
		m_source.volume = 0;
		enabled = false;
	}

	public void TransitionMute()
	{
		// Muting only fades the volume to 0 and leaves the source playing, so a later
		// TransitionPlay resumes the music rather than restarting it.
		enabled = true;
		m_increasingVolume = false;
		m_prevTime = Time.realtimeSinceStartup;
	}

	public void TransitionPlay()
	{
		enabled = true;
		if( !m_source.isPlaying ) {
			m_source.Play();
		}
		
		m_increasingVolume = true;
		// Resetting m_prevTime keeps the first step from counting the time the component spent
		// disabled.
		m_prevTime = Time.realtimeSinceStartup;
	}

	protected void Update()
	{
		float currentTime = Time.realtimeSinceStartup;
		float intervalSeconds = currentTime - m_prevTime;
		m_prevTime = currentTime;

		// Each step is sized so that a full fade takes m_time seconds. For example, normal volume
		// 0.8, m_time 0.2 and a 0.05 s frame give a step of 0.2, so the fade takes four frames.
		float deltaVolume = ( m_normalVolume * intervalSeconds ) / m_time;
		if( m_increasingVolume ) {
			float v = m_source.volume + deltaVolume;
			if( v >= m_normalVolume ) {
				m_source.volume = m_normalVolume;
				enabled = false;
			} else {
				m_source.volume = v;
			}
		} else {
			float v = m_source.volume - deltaVolume;
			if( v <= 0 ) {
				m_source.volume = 0;
				enabled = false;
			} else {
				m_source.volume = v;
			}
		}
	}
}
