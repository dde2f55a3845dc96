/*
 * Plays effects and background music and keeps on/off switches for both in the PlayerPrefs keys
 * sfx and bgm, where 0 means on. SetSound turns those keys into the static isPlaySoundSFX and
 * isPlaySoundBGM flags, starts or silences music through PlayBGM, and swaps the toggle button
 * textures. With isUseSoundBGM_Continue set, music goes through the SoundManager singleton at
 * volume 0.5 or 0; otherwise the local Bgm source is muted or unmuted. muteBGsound and
 * UnmuteBGsound wrap ad playback. Callers use the static sound, which is set in Start.
 */
using UnityEngine;

public class Sound_ : MonoBehaviour
{

    public AudioSource Sfx;

    public AudioSource Bgm;

    public AudioClip _sound_BGM;

    public bool isUseSoundBGM_Continue;

    public static bool isPlaySoundBGM;
    public static bool isPlaySoundSFX;

    public AudioList _list;

    public UITexture btmSfx_;
    public UITexture btmBgm_;
    public Texture openSfx_Image;
    public Texture openBgm_Image;
    public Texture closeSfx_Image;
    public Texture closeBgm_Image;


    /// <summary>
    /// Last volume set in singleton mode, 0.5 or 0, which UnmuteBGsound restores after an ad.
    /// </summary>
    private float defSound;

    private SoundManager soundManager;

    public static Sound_ sound = null;
    public void Play(AudioClip Clip)
    {
        if (isPlaySoundSFX == true)
        {
            // PlayOneShot lets several clips overlap on one source without replacing its clip.
            this.Sfx.audio.PlayOneShot(Clip);

        }
    }

    public void PlayBGM(bool set)
    {
        if (isUseSoundBGM_Continue)
        {
            // In singleton mode, true gives volume 0.5 and false gives 0; the track is not
            // stopped, only silenced.
            float _BGMset = 0;
            if (set)
            {
                _BGMset = 0.5f;
            }
            defSound = _BGMset;
            soundManager = SoundManager.soundManager;
            soundManager.BGMVolume = _BGMset;
            soundManager.name = "SoundBgm_Continue";
            SoundManager.PlayBGM();
            // Bgm is pointed at an AudioSource on the singleton's object, replacing any local
            // source.
            Bgm = soundManager.GetComponent<AudioSource>();
        }
        else
        {
            // Switching off only mutes; switching on reassigns the clip and restarts it from the
            // beginning.
            Bgm.mute = !set;
            if (set)
            {
                Bgm.clip = _sound_BGM;
                Bgm.Play();
            }
        }
    }
    /// <summary>
    /// soundManager is assigned only in the continue branch of PlayBGM; without it the local Bgm
    /// source is muted, and unmuted back to the BGM switch.
    /// </summary>
    public void muteBGsound()
    {
        if (isUseSoundBGM_Continue)
        {
            soundManager.BGMVolume = 0;
        }
        else
        {
            Bgm.mute = true;
        }
    }
    public void UnmuteBGsound()
    {
        if (isUseSoundBGM_Continue)
        {
            soundManager.BGMVolume = defSound;
        }
        else
        {
            // Restores the mute state from the BGM switch, so music that was turned off stays
            // silent after an ad.
            Bgm.mute = !isPlaySoundBGM;
        }
    }

    void Start()
    {
        sound = this;
        if (Sfx == null)
        {
            GameObject aloneSfx = new GameObject("SoundSfx");
            aloneSfx.AddComponent<AudioSource>();
            Sfx = aloneSfx.GetComponent<AudioSource>();
        }
        // No local music source is made in singleton mode, because PlayBGM supplies the
        // singleton's source there.
        if (Bgm == null && isUseSoundBGM_Continue == false)
        {
            GameObject aloneBgm = new GameObject("SoundBgm");
            aloneBgm.AddComponent<AudioSource>();
            Bgm = aloneBgm.GetComponent<AudioSource>();
        }
        SetSound();
    }

    /// <summary>
    /// Each call creates a new object that starts playing at once; this method never destroys it,
    /// so the caller owns the returned source.
    /// </summary>
    public AudioSource CreSoundClip(AudioClip _sound, bool loop, float volume)
    {
        GameObject aloneSfx = new GameObject("aloneSfx");
        aloneSfx.AddComponent<AudioSource>();
        AudioSource newSource = aloneSfx.GetComponent<AudioSource>();
        newSource.clip = _sound;
        newSource.volume = volume;
        newSource.loop = loop;
        newSource.Play();
        return newSource;
    }
    public void sfx_set()
    {
        // GetInt returns 0 for a missing key, so a first run counts as on. 0 becomes 1, and any
        // other value becomes 0.
        int sfx = PlayerPrefs.GetInt("sfx");
        if (sfx == 0)
        {
            sfx = 1;
        }
        else
        {
            sfx = 0;
        }
        PlayerPrefs.SetInt("sfx", sfx);
        SetSound();
    }
    public void bgm_set()
    {
        int bgm = PlayerPrefs.GetInt("bgm");
        if (bgm == 0)
        {
            bgm = 1;
        }
        else
        {
            bgm = 0;
        }
        PlayerPrefs.SetInt("bgm", bgm);
        SetSound();
    }
    public void SetSound()
    {
        if (PlayerPrefs.GetInt("sfx") == 0)
        {
            isPlaySoundSFX = true;
        }
        else
        {
            isPlaySoundSFX = false;
        }
        if (PlayerPrefs.GetInt("bgm") == 0)
        {
            isPlaySoundBGM = true;
            // Goes through the static sound rather than this, so it acts on whichever Sound_
            // started last.
            sound.PlayBGM(true);
        }
        else
        {
            isPlaySoundBGM = false;
            sound.PlayBGM(false);
        }

        if (btmSfx_ != null)
        {
            if (isPlaySoundSFX == true)
            {
                btmSfx_.mainTexture = openSfx_Image;
            }
            else
            {
                btmSfx_.mainTexture = closeSfx_Image;
            }
        }
        if (btmBgm_ != null)
        {
            if (isPlaySoundBGM == true)
            {
                btmBgm_.mainTexture = openBgm_Image;
            }
            else
            {
                btmBgm_.mainTexture = closeBgm_Image;
            }
        }
    }

}
