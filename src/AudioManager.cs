/*
 * Keeps one persistent audio controller that plays background music and sound effects by index
 * into path tables, loading each clip from Resources when it is requested. Awake keeps the first
 * instance across scene loads and destroys later copies. Start then reads the saved volumes from
 * persistent storage, falling back to 0.5 for both, and applies them to the sources. PlayBGM(int)
 * skips reloading when the requested track is already current. The volume setters change the live
 * sources, and SaveVolumeSetting writes the pair back to the same file.
 */
using System;
using UnityEngine;

/// <summary>
/// Singleton class for game audio management
/// </summary>
public class AudioManager : MonoBehaviour
{
    private const int BGMAffectionEvent = 0;
    private const int BGMBadEnding = 1;
    private const int BGMCg = 2;
    private const int BGMEpilogue = 3;
    public const int BGMKamar = 4;
    public const int BGMMenu = 5;
    private const int BGMMall = 6;
    public const int BGMMap = 7;
    private const int BGMMonasOldtown = 8;
    private const int BGMSchool = 9;
    private const int BGMStadium = 10;
    
    /// <summary>
    /// Each of the 38 values is an index into _bgmsPath, for example 10 selects the Stadium path
    /// and 2 the CG path; the table itself is indexed by a number supplied by callers.
    /// </summary>
    public static readonly int[] BGMBg =
    {
        7,
        10,
        9, 9, 9, 9, 9, 9,
        4, 4,
        2,
        8, 8, 8, 8, 8,
        6, 6, 6, 6, 6, 6,
        2, 2, 2, 2, 2, 2, 2, 2,
        2, 2, 2, 2, 2, 2, 2, 2
    };

    private readonly string[] _bgmsPath =
    {
        "audio/music/BGM - Affection event",
        "audio/music/BGM - Bad Ending",
        "audio/music/BGM - CG",
        "audio/music/BGM - Epilogue",
        "audio/music/BGM - Kamar",
        "audio/music/BGM - Main Menu",
        "audio/music/BGM - Mall",
        "audio/music/BGM - Map_warteg",
        "audio/music/BGM - Monas_Old town",
        "audio/music/BGM - School",
        "audio/music/BGM - Stadium"
    };

    /// <summary>
    /// These constants are positions in _sfxPaths, so the order of that array must stay in step
    /// with them.
    /// </summary>
    public const int SFXCancel = 0;
    public const int SFXOk = 1;
    public const int SFXType = 2;
    public const int SFXClick = 3;
    public const int SFXQuizCorrectAns = 6;
    public const int SFXQuizTimer = 7;
    public const int SFXQuizWrongAns = 8;
    public const int SFXAdd = 9;
    public const int SFXDecrease = 10;
    public const int SFXOLShop = 11;
    public const int SFXBtnTremolo = 12;

    private readonly string[] _sfxPaths =
    {
        "audio/sfx/SFXButtonBack",
        "audio/sfx/SFXButtonSelect",
        "audio/sfx/SFXDialogueBeeper",
        "audio/sfx/SFXLaptopMouseClick",
        "audio/sfx/SFXPhoneRing",
        "audio/sfx/SFXPhoneSMS",
        "audio/sfx/SFXQuizCorrectAnswer",
        "audio/sfx/SFXQuizTimer",
        "audio/sfx/SFXQuizWrongAnswer",
        "audio/sfx/zAdd",
        "audio/sfx/zDecrease",
        "audio/sfx/zOLShop",
        "audio/sfx/zBtnTremolo"
    };

    private const string _volSavePath = "/volume";

    public AudioSource sfxSource;
    public AudioSource bgmSource;
    public AudioSource sfxLoopSource;
    public GoogleAnalyticsV3 googleAnalytics;

    public static AudioManager instance = null;
    [HideInInspector]
    public float bgmVol { get { return _volume.bgm; } }
    [HideInInspector]
    public float sfxVol { get { return _volume.sfx; } }
    
    private Volume _volume;
    
    /// <summary>
    /// Starts at -1 so the first PlayBGM call never matches it and always loads a clip.
    /// </summary>
    private int _currBgm = -1;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);    
        }

        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // A null result is treated as no saved setting.
        var vol = GlobalHelper.Instance.ReadData(Application.persistentDataPath + _volSavePath) ;

        if (vol == null)
        {
            // Volume is a struct, so without this branch both fields would keep their default of
            // zero.
            _volume.bgm = 0.5f;
            _volume.sfx = 0.5f;
        }
        else
        {
            _volume = (Volume) vol;
        }

        bgmSource.volume = _volume.bgm;
        sfxSource.volume = _volume.sfx;
    }

    private void PlayBGM(AudioClip bgmClip)
    {
        if (bgmSource.isPlaying)
        {
            bgmSource.Stop();
        }

        bgmSource.clip = bgmClip;
        bgmSource.Play();
    }

    public void PlayBGM(int bgmClipIdx)
    {
        // Requesting the track already playing is a no-op, so calling PlayBGM(BGMMap) twice does
        // not restart the music.
        if (bgmClipIdx != _currBgm)
        {
            _currBgm = bgmClipIdx;
            PlayBGM(Resources.Load<AudioClip>(_bgmsPath[bgmClipIdx]));
        }
    }

    public void PlaySfx(int sfxClipIdx)
    {
        // The clip is loaded from Resources by path on every call, and the index must be within
        // the 13 entries of _sfxPaths. The source's volume is already the effects volume.
        sfxSource.PlayOneShot(
            Resources.Load<AudioClip>(_sfxPaths[sfxClipIdx]));
    }

    public void PlaySfxLoop(int sfxClipIdx)
    {
        sfxLoopSource.clip = Resources.Load<AudioClip>(_sfxPaths[sfxClipIdx]);
        sfxLoopSource.volume = _volume.sfx;
        sfxLoopSource.loop = true;
        sfxLoopSource.Play();
    }

    public void SetBGMVolume(float vol)
    {
        // Only the live value changes here; SaveVolumeSetting must be called to keep it for the
        // next session.
        _volume.bgm = vol;
        bgmSource.volume = _volume.bgm;
    }

    public void SetSFXVolume(float vol)
    {
        _volume.sfx = vol;
        sfxSource.volume = _volume.sfx;
    }

    public void SaveVolumeSetting()
    {
        GlobalHelper.Instance.SaveData(_volume, Application.persistentDataPath + _volSavePath);
    }

    void OnDisable()
    {
        // Reports the whole seconds since application start, truncated by the cast, as a timing
        // event.
        googleAnalytics.LogTiming("playtime", (long)Time.realtimeSinceStartup, "audiomanager", "disabled");
    }

    [Serializable]
    private struct Volume
    {
        public float bgm;
        public float sfx;
    }
}
