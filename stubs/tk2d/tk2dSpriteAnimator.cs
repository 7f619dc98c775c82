// Stand-in for 2D Toolkit's tk2dSpriteAnimator: plays clips of a tk2dSpriteAnimation by counting frames; nothing is drawn.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library;
	/// <summary>
	/// Plays the default clip (the library's first) each time the animator is enabled.
	/// </summary>
	public bool playAutomatically;

	private tk2dSpriteAnimationClip m_currentClip;
	private bool m_playing;
	private float m_clipTime;
	private int m_frame;

	public tk2dSpriteAnimationClip CurrentClip
	{
		get { return m_currentClip; }
	}

	public bool IsPlaying(tk2dSpriteAnimationClip clip)
	{
		return m_playing && clip != null && clip == m_currentClip;
	}

	/// <summary>
	/// Plays the current clip, or the default clip when there is none.
	/// </summary>
	public void Play()
	{
		Play(m_currentClip != null ? m_currentClip : GetDefaultClip());
	}

	/// <summary>
	/// A name not in the library stops the animator and logs a warning.
	/// </summary>
	public void Play(string name)
	{
		tk2dSpriteAnimationClip clip = null;
		if (Library != null && Library.clips != null)
		{
			foreach (tk2dSpriteAnimationClip c in Library.clips)
			{
				if (c != null && c.name == name)
				{
					clip = c;
					break;
				}
			}
		}
		if (clip == null)
		{
			Stop();
			Debug.LogWarning("tk2dSpriteAnimator " + this.name + ": no clip named " + name + " in its library");
			return;
		}
		Play(clip);
	}

	public void Stop()
	{
		m_playing = false;
	}

	public void SetFrame(int frame)
	{
		m_frame = frame;
		m_clipTime = frame;
	}

	/// <summary>
	/// The clip already playing goes on where it is; any other starts at frame 0.
	/// </summary>
	private void Play(tk2dSpriteAnimationClip clip)
	{
		if (clip == null)
		{
			Stop();
			return;
		}
		if (IsPlaying(clip))
		{
			return;
		}
		m_currentClip = clip;
		m_frame = 0;
		m_clipTime = 0f;
		m_playing = true;
	}

	private tk2dSpriteAnimationClip GetDefaultClip()
	{
		if (Library == null || Library.clips == null || Library.clips.Length == 0)
		{
			return null;
		}
		return Library.clips[0];
	}

	protected void OnEnable()
	{
		if (playAutomatically)
		{
			Play(GetDefaultClip());
		}
	}

	/// <summary>
	/// Clip time counts in frames. A Once clip stops on its last frame once all its frames have
	/// had their time; a Loop clip wraps around.
	/// </summary>
	protected void Update()
	{
		if (!m_playing)
		{
			return;
		}
		m_clipTime += Time.deltaTime * m_currentClip.fps;
		if (m_currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once)
		{
			if (m_clipTime >= m_currentClip.frameCount)
			{
				m_frame = m_currentClip.frameCount - 1;
				m_playing = false;
				return;
			}
			m_frame = (int)m_clipTime;
		}
		else
		{
			m_clipTime %= m_currentClip.frameCount;
			m_frame = (int)m_clipTime;
		}
	}
}
