/*
 * Plays the game's music and sound effects through a few fixed AudioSources plus pooled one-shot
 * sources. Init has to run before any pooled call, because it fetches the "SFX" pool collection
 * and adds pools for the crash and UI source prefabs. PlayCrashSfx and PlayUiSfx spawn from those
 * pools, and the other UI sound methods all go through PlayUiSfx. The ovations, ambience and ball
 * sources are reused directly, and ovations and ball ignore a request while their source is still
 * playing. Background music volume is faded by VolumeTween rather than set here.
 */
using UnityEngine;

public class AudioPlayer : MonoSingleton<AudioPlayer> {
	[SerializeField] AudioSource m_backgroundMusicSourse;
	[SerializeField] AudioSource m_ovationsSourse;
	[SerializeField] AudioSource m_ambienceSourse;
	[SerializeField] AudioSource m_ballSourse;

	[SerializeField] VolumeTween m_volumeTween;

	[SerializeField] AudioSource m_crashSourcePrefab;
	[SerializeField] AudioClip[] m_crashClips;

	[SerializeField] AudioSource m_uiSourcePrefab;
	[SerializeField] AudioClip[] m_scoreCarClips;
	[SerializeField] AudioClip m_newRecordClip;
	[SerializeField] AudioClip m_medalAwardedClip;
	[SerializeField] AudioClip m_buttonPressed;
	[SerializeField] AudioClip m_dialogShown;

	// Change lane sounds
	[SerializeField] AudioClip[] m_changeLaneClips;
	[SerializeField] AudioClip m_whistleClip;

	// Ovations sounds
	[SerializeField] AudioClip[] m_ovationsClips;

	// Ambience sounds
	[SerializeField] AudioClip[] m_ambienceClips;

	// Ball sounds
	[SerializeField] AudioClip[] m_ballClips;

    private PoolCollection m_sfxCollection;

    public override void Init()
    {
		base.Init();

        // Init relies on a pool collection named "SFX" already being registered in PoolManager,
        // and it preallocates 15 crash sources and 10 UI sources.
        m_sfxCollection = PoolManager.poolCollections["SFX"];
        m_sfxCollection.AddPool(m_crashSourcePrefab.gameObject, 15);

        var uiPool = m_sfxCollection.AddPool(m_uiSourcePrefab.gameObject, 10);

        foreach (var component in uiPool.GetAllObjects())
        {
            component.dontDeactiveteUnlessForced = true;
        }
    }

    public void PlayBackgroundMusic()
    {
		// The fade starts only when the tween is idle, so a call made during a running fade-out is
		// ignored and the music keeps fading out.
		if( !m_volumeTween.enabled ) {
			m_volumeTween.TransitionPlay();
		}
    }

	public void MuteBackgroundMusic()
	{
		m_volumeTween.TransitionMute();
	}

	public void PlayCrashSfx(Vector3 position)
	{
		var clip = RandomExtensions.GetRandomElement(m_crashClips);
		// Crash sources spawn at the given world position, while UI sources always spawn at the
		// origin.
		var source = m_sfxCollection.Spawn<AudioSource>(m_crashSourcePrefab, position);
		source.clip = clip;
		source.Play();
	}

	public void PlayUiSfx(AudioClip clip)
	{
		var source = m_sfxCollection.Spawn<AudioSource>(m_uiSourcePrefab, Vector3.zero);
		source.clip = clip;
		source.Play();
	}

	public void PlayScoreCarSfx()
	{
		PlayUiSfx(RandomExtensions.GetRandomElement(m_scoreCarClips));
	}

	public void PlayRecordSfx()
	{
		PlayUiSfx(m_newRecordClip);
	}

	public void PlayDialogShownSfx()
	{
		PlayUiSfx(m_dialogShown);
	}

	public void PlayButtonSfx()
	{
		PlayUiSfx(m_buttonPressed);
	}

	public void PlayMedalSfx()
	{
		PlayUiSfx(m_medalAwardedClip);
	}

	public void PlayWhistleSfx()
	{
		PlayUiSfx(m_whistleClip);
	}

	public void PlayOvationsSfx()
	{
		// Do not play if it already was played
		if (m_ovationsSourse.isPlaying)
			return;

		// Each accepted call picks a fresh random clip, so back-to-back ovations can differ.
		m_ovationsSourse.clip = RandomExtensions.GetRandomElement(m_ovationsClips);
		m_ovationsSourse.Play();
	}

	public void PlayAmbienceSFX(int ambienceNum)
	{
		if (ambienceNum >= m_ambienceClips.Length)
		{
			Debug.LogError("ambienceNum is out of clips array!");
			// Use first clip
			ambienceNum = 0;
		}
		m_ambienceSourse.clip = m_ambienceClips[ambienceNum];
		m_ambienceSourse.Play();
	}

	public void PlayBallSfx()
	{
		if (m_ballSourse.isPlaying)
			return;

		// Each ball sound gets a random volume between 0.4 and 1, which varies repeated bounces.
		m_ballSourse.volume = Random.Range(0.4f, 1f);
		m_ballSourse.clip = RandomExtensions.GetRandomElement(m_ballClips);
		m_ballSourse.Play();
	}
	
	public void StopAmbienceSFX()
	{
		if (m_ambienceSourse.isPlaying)
		{
			m_ambienceSourse.Stop();
		}
	}

	/// <summary>
	/// Returns a random clip without playing it, leaving the caller to choose the source.
	/// </summary>
	public AudioClip GetLaneChangeSfx()
	{
		return RandomExtensions.GetRandomElement(m_changeLaneClips);
	}
}
