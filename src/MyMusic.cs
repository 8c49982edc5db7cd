/*
 * Registers each music AudioSource under its GameObject name in a shared static table, so global
 * volume, stop, pause and resume can act on all of them at once. A component joins the table in
 * Awake and leaves it in OnDestroy. pauseAll records what it paused in a second static list, which
 * resumeAll replays and then empties.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MyMusic : MonoBehaviour
{
    private static MyMusic _instance;

    public static MyMusic instance
    {
        get
        {
            // The scene is searched only while no instance is cached, and the property returns
            // null when the scene has none.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(MyMusic)) as MyMusic;
            }
            return _instance;
        }
    }

    /// <summary>
    /// When two objects share a name, only the first to wake is registered, so static calls such as
    /// stop, stopAll and the volume setter never reach the second.
    /// </summary>
    public static Hashtable musics;
    public static List<MyMusic> musicsResume;

    AudioSource _audio;
    [Range(0f, 1f)]
    public float localVolume = 1f;
    private static float _volume;

    public AudioSource audio
    {
        get
        {
            if (_audio == null && GetComponent<AudioSource>())
            {
                _audio = GetComponent<AudioSource>();
            }

            return _audio;
        }
    }

    public static float volume
    {
        get
        {
            return _volume;
        }
        set
        {
            _volume = value;
            if (musics != null)
            {
                foreach (MyMusic music in musics.Values)
                {
                    // The effective volume is the global value times the local one; for example,
                    // global 0.5 and localVolume 0.8 give 0.4.
                    music.audio.volume = _volume * music.localVolume;
                }
            }
        }
    }

    // clip => audio clip
    public AudioClip clip
    {
        get
        {
            return audio.clip;
        }
        set
        {
            audio.clip = value;
        }
    }

    void Awake()
    {
        audio.spatialBlend = 0;

        if (musics == null)
        {
            musics = new Hashtable();
        }
        if (musicsResume == null)
        {
            musicsResume = new List<MyMusic>();
        }
        // Setting the static volume here reapplies it to every music already registered. This
        // instance is not in the table yet, which is why its own volume is assigned directly
        // afterwards.
        volume = MyGameManager.musicVolume;
        audio.volume = _volume * localVolume;

        if (!musics.ContainsKey(this.name))
        {
            musics.Add(this.name, this);
        }
    }

    void Start()
    {
    }

    public void play()
    {
        audio.Play();
    }

    public void stop()
    {
        audio.Stop();
    }

    public static void stop(string name)
    {
        if (musics == null)
        {
            return;
        }
        foreach (MyMusic music in musics.Values)
        {
            if (music.gameObject.name == name)
            {
                music.audio.Stop();
                return;
            }
        }
    }

    public static void stopAll()
    {
        if (musics == null)
        {
            return;
        }
        foreach (MyMusic music in musics.Values)
        {
            music.audio.Stop();
        }
    }

    /// <summary>
    /// Only sources playing at pause time are recorded, so resumeAll restarts just those; a source
    /// played and paused again before resumeAll is recorded twice.
    /// </summary>
    public static void pauseAll()
    {
        if (musics == null)
        {
            return;
        }
        foreach (MyMusic music in musics.Values)
        {
            if (music.audio.isPlaying)
            {
                music.audio.Pause();
                musicsResume.Add(music);
            }
        }
    }

    public static void resumeAll()
    {
        if (musicsResume == null)
        {
            return;
        }

        foreach (MyMusic music in musicsResume)
        {
            music.play();
        }

        musicsResume.Clear();
    }

    private void OnDestroy()
    {
        // The entry is removed only when it points at this instance, so destroying an unregistered
        // duplicate with the same name leaves the registered one in place.
        if (musics[name] == (object)this)
            musics.Remove(name);
        musicsResume.Remove(this);
    }

    public static void clearResumeList()
    {
        musicsResume.Clear();
    }
}
