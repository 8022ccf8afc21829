using UnityEngine;

/// <summary>
/// Plays the named clips from Resources/Sounds and mutes the music while a popup or the pause
/// menu is open.
/// </summary>
public class SoundManager : SingletonForScripts<SoundManager>
{
    AudioSource music;
    AudioSource effects;

    void Awake()
    {
        music = gameObject.AddComponent<AudioSource>();
        effects = gameObject.AddComponent<AudioSource>();
    }

    public void playAnimalSound(string clip)
    {
        playGameEffectSound(clip);
    }

    public void playGameEffectSound(string clip)
    {
        effects.PlayOneShot((AudioClip)Resources.Load("Sounds/" + clip, typeof(AudioClip)));
    }

    public void MuteMusicOnPopups()
    {
        music.mute = true;
    }

    public void UnMuteMusicForPause()
    {
        music.mute = false;
    }
}
