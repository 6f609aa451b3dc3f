using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the game's sounds: effects each on an AudioSource of their own that is removed when the
/// clip ends, and one looping music track. Clip names come from the AllSounds prefab.
/// </summary>
public class SoundLoaderManager : MonoBehaviour
{
    private AudioSource loopSource;
    private AllSounds allSounds;

    private AudioSource LoopSource
    {
        get
        {
            if (loopSource == null)
            {
                loopSource = gameObject.AddComponent<AudioSource>();
            }
            return loopSource;
        }
    }

    private AudioClip Clip(SoundNames sound)
    {
        if (allSounds == null)
        {
            allSounds = Resources.Load<GameObject>("AllSounds").GetComponent<AllSounds>();
        }
        return Resources.Load<AudioClip>("Sounds/" + allSounds.GetSoundName(sound));
    }

    public void AddFxSound(SoundNames sound, bool loop)
    {
        GameObject fx = new GameObject("Sound_" + sound);
        fx.transform.SetParent(transform, false);
        AudioSource source = fx.AddComponent<AudioSource>();
        source.clip = Clip(sound);
        source.loop = loop;
        source.Play();
        if (!loop)
        {
            Destroy(fx, source.clip.length);
        }
    }

    /// <summary>
    /// Switches the music to the sound; the same track already playing goes on unless restart.
    /// </summary>
    public void AddLoopSound(SoundNames sound, bool loop, bool restart)
    {
        AudioClip clip = Clip(sound);
        if (LoopSource.clip == clip && LoopSource.isPlaying && !restart)
        {
            return;
        }
        LoopSource.clip = clip;
        LoopSource.loop = loop;
        LoopSource.Play();
    }

    /// <summary>
    /// Brings the music's volume from silent to full over one second.
    /// </summary>
    public void FadeInLoop()
    {
        StartCoroutine(FadeIn());
    }

    private IEnumerator FadeIn()
    {
        for (float volume = 0f; volume < 1f; volume += Time.deltaTime)
        {
            LoopSource.volume = volume;
            yield return null;
        }
        LoopSource.volume = 1f;
    }
}
