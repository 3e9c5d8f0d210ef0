/*
 * Plays a sound by creating a temporary object with an AudioSource, taking the clip and volume
 * from the AudioClips entry that matches the Sound value. The static methods go through the
 * Instance set in Awake, so Awake must run before any sound plays. One-shot sounds are destroyed
 * after SoundLifetime seconds; looping ones are never destroyed here. SlowTime is limited to about
 * once per second through a timestamp dictionary; every other sound plays on each request.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public enum Sound
    {
        PlayerHit,
        SpearThrow,
        BattleMusic,
        SlowTime,
        SpearCharged,
        LightningChargePickup,
        LightningExplosion,
        PlayerLanded,
        PlayerDash,
        GreyDragonFireball,

        MenuClick,
        MetalonWalk,

    }

    [System.Serializable]
    public class SoundAudioClip
    {
        public Sound sound;
        public AudioClip audioClip;
        public float volume;
    }

    public SoundAudioClip[] AudioClips;
    public static SoundManager Instance;

    public float SoundLifetime;

    private AudioClip _clip;

    static private Dictionary<Sound, float> _soundTimerDictionary;

    private void Awake()
    {
        Instance = this;
        _soundTimerDictionary = new Dictionary<Sound, float>();
        // Seeding SlowTime with 0 turns on its rate limit, so it can first play once Time.time
        // passes 1 s.
        _soundTimerDictionary[Sound.SlowTime] = 0f;
    }

    public static void PlaySound(Sound sound, bool isLooping)
    {
        if (CanPlaySound(sound))
        {
            GameObject soundGameObject = new GameObject("Sound");
            AudioSource audioSource = soundGameObject.AddComponent<AudioSource>();
            if (isLooping)
            {
                audioSource.loop = true;
            }
            audioSource.clip = GetAudioClip(sound, soundGameObject);
            audioSource.Play();
            if(isLooping == false)
            {               
                // The lifetime is fixed rather than taken from the clip length, so a clip longer
                // than SoundLifetime stops when its object is destroyed.
                Destroy(soundGameObject, Instance.SoundLifetime);
                return;
            }
            else
            {
                return;
            }

        }
        else
        {
            return;
        }
        
    }

    
    /// <summary>
    /// Does the same as PlaySound with isLooping set to true.
    /// </summary>
    public static void PlayLooping(Sound sound)
    {
        if (CanPlaySound(sound))
        {
            GameObject soundGameObject = new GameObject("Sound");
            AudioSource audioSource = soundGameObject.AddComponent<AudioSource>();
            audioSource.loop = true;
            audioSource.clip = GetAudioClip(sound, soundGameObject);
            audioSource.Play();
        }
        else
        {
            return;
        }

    }

    private static bool CanPlaySound(Sound sound)
    {
        switch (sound)
        {
            default:
                return true;

            case Sound.SlowTime:
                if(_soundTimerDictionary.ContainsKey(sound))
                {
                    float lastTimePlayed = _soundTimerDictionary[sound];
                    float soundDelay = 1f;
                    // For example, if it was last played at 5.0 s, a request at 5.8 s is refused,
                    // while one at 6.1 s plays and records 6.1.
                    if (lastTimePlayed + soundDelay < Time.time)
                    {
                        _soundTimerDictionary[sound] = Time.time;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // A sound with no entry plays and records no time, so it is never limited.
                    return true;
                }
        }
    }


    private static AudioClip GetAudioClip(Sound sound, GameObject soundGameObject)
    {
        // If a sound is listed twice, the first matching entry wins. Its volume is set on the
        // source before the clip is returned.
        foreach (SoundManager.SoundAudioClip soundAudioClip in Instance.AudioClips)
        {
            if(soundAudioClip.sound == sound)
            {
                soundGameObject.GetComponent<AudioSource>().volume = soundAudioClip.volume;

                return soundAudioClip.audioClip;
            }
        }

        Debug.LogError("Audio clip not found");
        return null;
    }
}
