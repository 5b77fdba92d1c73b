using System;
using UnityEngine;

#pragma warning disable 1591

/// <summary>
/// Plays frequently used sound clips through a fixed pool of AudioSources
/// added to a single GameObject.
///
///	Usage:	An audio listener must be nearby (AudioListener).
///
/// Each clip is played on the first AudioSource that isn't already playing.
/// If all of them are busy, the clip is skipped.
/// </summary>
public class FrequentSoundsManager
{
    protected AudioSource[] m_audioSourceArray;

    protected FixedPoint m_fMasterVolume = (FixedPoint)1.0f;

    public FrequentSoundsManager(GameObject gameObject, int nAudioSources)
    {
        m_audioSourceArray = new AudioSource[nAudioSources];

        for (int i = 0; i < nAudioSources; ++i)
        {
            AudioSource audio = gameObject.AddComponent<AudioSource>();
            m_audioSourceArray[i] = audio;
        }
    }


    public FixedPoint MasterVolume
    {
        get { return m_fMasterVolume; }
        set { m_fMasterVolume = value; }
    }

    public void Play(AudioClip audioClip, FixedPoint fVolume)
    {
        foreach( AudioSource audio in m_audioSourceArray )
        {
            if (!audio.isPlaying)
            {
                // The 0.8 to 1.0 factor varies repeated sounds. For example, volume 0.5 at master
                // 1.0 plays between 0.4 and 0.5. The clamp caps products above 1, such as from a
                // master above 1.
                FixedPoint fVolumeRandom = MathFixed.Clamp(
                    fVolume * m_fMasterVolume * (FixedPoint)UnityEngine.Random.Range(0.8f, 1.0f), (FixedPoint)0f, (FixedPoint)1.0f);

                audio.clip = audioClip;
                audio.volume = fVolumeRandom.ToFloat();
                audio.Play();
                // Stop at the first idle source so each call plays the clip only once.
                break;
            }
        }
    }

    /// <summary>The souls play their sounds through this name.</summary>
    public void C(AudioClip audioClip, FixedPoint fVolume)
    {
        Play(audioClip, fVolume);
    }

} // FrequentSoundsManager
