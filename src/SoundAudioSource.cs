/*
 * Sets an AudioSource's volume from global on/off settings and keeps it updated. A source flagged
 * as Music follows the music setting at full maxVolume and starts playing in Start. Any other
 * source follows the sound setting at half maxVolume. Each source subscribes to the one global
 * change event that matches its kind and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class SoundAudioSource : MonoBehaviour {
    AudioSource audio;
    public bool Music = false;
    public float maxVolume = 1f;
    // Use this for initialization
    void Start()
    {
        audio = this.gameObject.GetComponent<AudioSource>();
        // Volume starts at 0 before the real level is applied, so nothing is heard at a level that
        // does not match the settings.
        audio.volume = 0;
        UpdateAudio();
        if (Music)
        {
            Global.ChangeMusicVolume += this.UpdateMusic;
        }
        else
        {
            Global.ChangeSoundVolume += this.UpdateSound;
        }

        if (Music)
        {
            audio.Play();
        }
    }

    void UpdateAudio()
    {
        if (Music) {
            if (Global.MusicVolume)
            {
                audio.volume = maxVolume;
            }
            else
            {
                audio.volume = 0;
            }
        }
        else
        {
            if (Global.SoundVolume)
            {
                // Sound effects play at half the cap: with maxVolume 1 the volume becomes 0.5.
                audio.volume = maxVolume * 0.5f;
            }
            else
            {
                audio.volume = 0;
            }
        }
    }

    void UpdateMusic()
    {
        // OnDestroy removes the handler; the Unity null check skips a source destroyed on its own.
        if (audio != null)
        {
            if (Global.MusicVolume)
            {
                audio.volume = maxVolume;
            }
            else
            {
                audio.volume = 0;
            }
        }
    }

    void UpdateSound()
    {
        if (audio != null)
        {
            if (Global.SoundVolume)
            {
                audio.volume = maxVolume * 0.5f;
            }
            else
            {
                audio.volume = 0;
            }
        }
    }

    void OnDestroy()
    {
        // Removes both handlers, since -= on a handler that was never added has no effect.
        Global.ChangeMusicVolume -= this.UpdateMusic;
        Global.ChangeSoundVolume -= this.UpdateSound;
    }
}
