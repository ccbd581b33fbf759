/*
 * Plays background music from this object's AudioSource, plus sound effects loaded from
 * Resources/Audio. Start applies the saved musicState: 0 stops the music, while 1 or a missing key
 * starts it. The effect methods require musicState to be exactly 1. PlayerPrefs.GetInt returns 0
 * for a missing key, so effects stay silent until the key is saved as 1.
 */
using UnityEngine;
using System.Collections;

public class AudioManager : MonoBehaviour
{
    private const string ResourcePath = "Audio/";

    private static AudioManager _instance;
    public static AudioManager Instance
    {
        get
        {
            return _instance;
        }
    }


    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        if (PlayerPrefs.HasKey("musicState"))
        {
            if (PlayerPrefs.GetInt("musicState") == 0)
            {
                TurnOffBGM();
            }
            else if (PlayerPrefs.GetInt("musicState") == 1)
            {
                TurnOnBGM();
            }
        }
        else
        {
            TurnOnBGM();
        }
    }

    public void TurnOffBGM()
    {
        this.gameObject.GetComponent<AudioSource>().Stop();
    }

    public void TurnOnBGM()
    {
        this.gameObject.GetComponent<AudioSource>().Play();
    }

    public void PauseBGM()
    {
        this.gameObject.GetComponent<AudioSource>().Pause();
    }

    public void UnPauseBGM()
    {
        this.gameObject.GetComponent<AudioSource>().UnPause();
    }

    public bool IsBGMPlaying()
    {
        return this.gameObject.GetComponent<AudioSource>().isPlaying;
    }

    public void SoundPlay(string audioname)
    {
        if (PlayerPrefs.GetInt("musicState") == 1)
        {
            AudioSource source;
            // Each effect gets its own temporary GameObject, so overlapping effects do not cut
            // each other off.
            GameObject audioChild = new GameObject("Audio:" + audioname);
            source = audioChild.AddComponent<AudioSource>();
            AudioClip clip = GetResAudioClip(audioname);
            source.clip = clip;
            source.Play();
            // The holder is destroyed after the clip's length; if no clip was loaded, clip is null
            // and reading its length throws.
            GameObject.DestroyObject(audioChild, clip.length);
        }
    }

    public void LoopSoundPlay(string audioname)
    {
        if (PlayerPrefs.GetInt("musicState") == 1)
        {
            // The source is added to this object, and the coroutine stops and removes it after 0.3
            // s, so the loop lasts at most that long.
            AudioSource source = this.gameObject.AddComponent<AudioSource>();
            AudioClip clip = GetResAudioClip(audioname);
            source.clip = clip;
            source.Play();
            source.loop = true;
            StartCoroutine(StopPlayScoreEffect(source));
        }
    }

    IEnumerator StopPlayScoreEffect(AudioSource eff)
    {
        yield return new WaitForSeconds(0.3f);
        eff.Stop();
        Destroy(eff);
    }

    AudioClip GetResAudioClip(string aduioname)
    {
        // The as cast gives null when the asset is missing or is not an AudioClip.
        return Resources.Load(ResourcePath + aduioname) as AudioClip;
    }
}
