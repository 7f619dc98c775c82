/*
 * Despawns or deletes its object on the first frame its AudioSource is not playing.
 */
using UnityEngine;

public class DespawnOnAudioFinish : MonoBehaviour
{
    private AudioSource m_source;

    protected void Awake()
    {
        m_source = audio;
    }

    protected void Update()
    {
        if (!m_source.isPlaying)
        {
            Pool.DespawnOrDelete(this);
        }
    }
}
