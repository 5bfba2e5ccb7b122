/*
 * Plays one-shot effects and switches looping music between a menu track and a battle track.
 * Effects and music use separate AudioSources, so each can be muted on its own.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public AudioSource  audioSourceLoop;
    public AudioSource audioSource;

    public AudioClip menuSound;
    public AudioClip battleSound;

    public AudioClip[] audioClips;

    public void IsMuteSound(bool arg)
    {
        print(arg);

       
            // True sets the global volume to 1 and false sets it to 0.
            AudioListener.volume = arg ? 1 : 0;
       
    }

    public void PlaySound(int soundID)
    {
        audioSource.PlayOneShot(audioClips[soundID]);
    }

    /// <summary>
    /// The fixed indexes here and below need at least eight clips in audioClips.
    /// </summary>
    public void PlayKiBlastSound()
    {
        audioSource.PlayOneShot(audioClips[7]);
    }

    public void PlayButtonSound()
    {
        audioSource.PlayOneShot(audioClips[6]);
    }

    public void PlaySound ( AudioClip sound)
    {
        audioSource.PlayOneShot(sound);
    }

    public void SetMenuSound()
    {
        // Stopping first makes the new clip start from its beginning.
        audioSourceLoop.Stop();
        audioSourceLoop.clip = menuSound;
        audioSourceLoop.Play();
    }

    public void SetBattleSound()
    {
        audioSourceLoop.Stop();
        audioSourceLoop.clip = battleSound;
        audioSourceLoop.Play();
    }

    public void PlayStopMusic ( bool arg)
    {
        audioSourceLoop.mute = arg;
    }

    public void PlayStopSoundEffects(bool arg)
    {
        audioSource.mute = arg;
    }
}
