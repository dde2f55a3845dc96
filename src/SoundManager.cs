/*
 * Lazily creates one persistent sound object that other code reaches through the static
 * soundManager property. The first access builds a GameObject with an AudioListener and two
 * AudioSources, one for looping music and one for effects. init then loads both clips from
 * Resources and restores the saved volumes. Volume changes go through the two properties, which
 * write straight into PlayerPrefs.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{


    static SoundManager _soundManager;

    public AudioSource BGMAudioSource;
    public AudioSource soundEffectAudioSource;
    public AudioClip BGM;
    public AudioClip clickEffect;

    /// <summary>
    /// Both accessors go through the static singleton, so on any instance they read and write the
    /// shared music source.
    /// </summary>
    public float BGMVolume
    {
        get
        {
            return soundManager.BGMAudioSource.volume;
        }

        set
        {
            soundManager.BGMAudioSource.volume = value;
            PlayerPrefs.SetFloat("BGMVolume", value);
        }
    }
    public float SoundEffectVolume
    {
        get
        {
            return soundManager.soundEffectAudioSource.volume;
        }

        set
        {
            soundManager.soundEffectAudioSource.volume = value;
            PlayerPrefs.SetFloat("SoundEffectVolume", value);
        }
    }

    //get singleton class
    public static SoundManager soundManager
    {
        get
        {
            // Nothing else assigns _soundManager, so a SoundManager placed in a scene is not
            // picked up, and the first access always builds a new object.
            if (_soundManager == null)
            {
                GameObject soundManagerGO = new GameObject();

                //add SoundManager script and component
                _soundManager = soundManagerGO.AddComponent<SoundManager>();
                //add AudioListener compnoent
                soundManagerGO.AddComponent<AudioListener>();
                //add AudioSource conponent3
                _soundManager.BGMAudioSource = soundManagerGO.AddComponent<AudioSource>();
                _soundManager.soundEffectAudioSource = soundManagerGO.AddComponent<AudioSource>();

                _soundManager.init();
            }

            // Runs on every access, not only after creation.
            DontDestroyOnLoad(_soundManager.gameObject);
            return _soundManager;
        }
    }

    void init()
    {
        BGM = Resources.Load("BGM_01", typeof(AudioClip)) as AudioClip;
        clickEffect = Resources.Load("Sound/clickEffect", typeof(AudioClip)) as AudioClip;

        // Using soundManager inside init does not recurse, because _soundManager was assigned
        // before init ran.
        soundManager.BGMAudioSource.loop = true;

        // A missing key means full volume 1. Restoring through the property writes the same value
        // back to PlayerPrefs.
        if (PlayerPrefs.HasKey("BGMVolume"))
        {
            soundManager.BGMVolume = PlayerPrefs.GetFloat("BGMVolume");
        }
        else
        {
            soundManager.BGMVolume = 1f;
        }
        if (PlayerPrefs.HasKey("SoundEffectVolume"))
        {
            soundManager.SoundEffectVolume = PlayerPrefs.GetFloat("SoundEffectVolume");
        }
        else
        {
            soundManager.SoundEffectVolume = 1f;
        }
    }
    public static void PlayBGM()
    {
        // Switches and restarts only when a different clip is loaded, so repeated calls leave a
        // playing track running.
        if (soundManager.BGMAudioSource.clip != soundManager.BGM)
        {
            soundManager.BGMAudioSource.clip = soundManager.BGM;
            soundManager.BGMAudioSource.Play();
        }
    }

    public static void ClickEffect()
    {
        soundManager.soundEffectAudioSource.PlayOneShot(soundManager.clickEffect);
    }
}
