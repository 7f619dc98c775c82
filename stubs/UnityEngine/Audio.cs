// Stand-in for the Unity engine's AudioSource and AudioClip: nothing is heard; a source plays for
// its clip's length in real time.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>
		/// Makes a blank placeholder clip of lengthSamples / frequency seconds.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.length = (float)lengthSamples / frequency;
			return clip;
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		private bool m_playing;
		private float m_startTime;

		public bool isPlaying
		{
			get { return m_playing && clip != null && (loop || Time.realtimeSinceStartup - m_startTime < clip.length); }
		}

		public void Play()
		{
			m_playing = true;
			m_startTime = Time.realtimeSinceStartup;
		}

		public void Stop()
		{
			m_playing = false;
		}
	}
}
