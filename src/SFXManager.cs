/*
 * Plays music, sound effects and voice through three separate AudioSources, each with its own
 * volume. Start builds a name-to-clip table from two parallel inspector arrays. Effects and music
 * are both looked up by name in that table. Voice clips are passed in directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class SFXManager : MonoBehaviour
{
    [SerializeField] AudioSource musicAudioSource;
    [SerializeField] AudioSource effectsAudioSource;
    public AudioSource voiceAudioSource;

    public AudioClip[] audios;
    public string[] names;

    /// <summary>
    /// Empty until Start runs, so name lookups made before that find nothing.
    /// </summary>
    public Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();
    

    static SFXManager instance;
    public static SFXManager MyInstance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<SFXManager>();
            return instance;
        }
    }
    /// <summary>
    /// Pairs names[i] with audios[i]. names must be at least as long as audios, and a repeated name
    /// makes Dictionary.Add throw.
    /// </summary>
    private void Start()
    {
        for (int i = 0; i < audios.Length; i++)
        {
            sounds.Add(names[i], audios[i]);
        }
    }

    #region Setters
    public void SetMusicVolume(float volume)
    {
        musicAudioSource.volume = volume;
    }
    public void SetEffectsVolume(float volume)
    {
        effectsAudioSource.volume = volume;
    }
    public void SetVoiceVolume(float volume)
    {
        voiceAudioSource.volume = volume;
    }
    /// <summary>
    /// Overwrites all three channel volumes with one value.
    /// </summary>
    public void SetMasterVolume(float volume)
    {
        musicAudioSource.volume = volume;
        effectsAudioSource.volume = volume;
        voiceAudioSource.volume = volume;
    }
    #endregion

    /// <summary>
    /// PlayOneShot lets effects overlap. Their loudness follows the effects source's volume.
    /// </summary>
    public void PlaySound(string soundName)
    {
        if (sounds.ContainsKey(soundName))
        {
            effectsAudioSource.PlayOneShot(sounds[soundName]);
        }
        else
        {
            Debug.Log("El sonido llamado \"" + soundName + "\" no existe");
        }
    }
    public void PlayVoice(AudioClip clip)
    {
        voiceAudioSource.PlayOneShot(clip);
    }
    public void StopVoice()
    {
        voiceAudioSource.Stop();
    }
    /// <summary>
    /// A request is ignored while any music is playing. To change track, call StopMusic first.
    /// </summary>
    public void PlayMusic(string musicName)
    {
        if (sounds.ContainsKey(musicName))
        {
            if (!musicAudioSource.isPlaying)
            {
                musicAudioSource.loop = true;
                musicAudioSource.clip = sounds[musicName];
                musicAudioSource.Play();
            }
            else
            {
                Debug.Log("Musica ya empezada");
            }
        }
        else
        {
            Debug.Log("La musica llamada \"" + musicName + "\" no existe");
        }
    }
    public void StopMusic()
    {
        if (musicAudioSource.isPlaying)
        {
            musicAudioSource.Stop();
        }
    }
}
