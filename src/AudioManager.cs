/*
 * Plays clips round-robin over this object's AudioSources, cycling from index 1 to the last and
 * back to 1, so PlayAudio never uses index 0.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private AudioSource[]   m_audioSource;
    private int             m_currAudioSource = 1;

    private void Start()
    {
        m_audioSource = gameObject.GetComponents<AudioSource>();
    }

    public void PlayAudio(AudioClip clip)
    {
        m_audioSource[m_currAudioSource].clip = clip;
        m_audioSource[m_currAudioSource].Play();

        // Increment counter
        if (m_currAudioSource + 1 < m_audioSource.Length)
            m_currAudioSource++;
        else
            m_currAudioSource = 1;

    }
}
