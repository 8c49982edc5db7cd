/*
 * Wraps an AudioSource with a list of clips and a shared static registry, so sound effects can be
 * played by index, at random or after a delay, and can all be given a new volume, stopped, paused
 * or resumed together. Awake registers the sound and appends its inspector clip to multipleSounds,
 * and OnDestroy unregisters it. pauseAll records the sounds it paused in a static list, which
 * resumeAll replays and then clears.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MySound : MonoBehaviour
{
    AudioSource _audio;
    public bool isGuiSound;
    public bool is2DSound = true;
    public bool renameAsClipName = false;
    [Range(0f, 1f)]
    public float localVolume = 1f;
    public static List<MySound> sounds;
    public static List<MySound> soundsResume;
    /// <summary>
    /// The last entry is the default clip: play uses it, the clip setter overwrites it, and Awake
    /// appends the AudioSource's own clip there when the list does not already hold it.
    /// </summary>
    public List<AudioClip> multipleSounds;
    private static float _volume;

    public AudioSource audio
    {
        get
        {
            if (_audio == null)
            {
                _audio = GetComponent<AudioSource>();
            }
            return _audio;
        }
    }
    public static float volume
    {
        get => _volume;


        set
        {
            _volume = value;
            if (sounds != null)
            {
                foreach (MySound sound in sounds)
                {
                    sound.audio.volume = _volume * sound.localVolume;
                }
            }
        }
    }

    public float pitch
    {
        get => audio.pitch; set => audio.pitch = value;
    }

    public AudioClip clip
    {
        get { return audio.clip; }
        // multipleSounds must hold at least one entry, because with an empty list the index is -1
        // and the assignment throws.
        set { audio.clip = value; multipleSounds[multipleSounds.Count - 1] = audio.clip; }
    }

    public bool loop
    {
        get { return audio.loop; }
        set { audio.loop = value; }
    }

    void Awake() {

        if (sounds == null)
        {
            sounds = new List<MySound>();
        }
        if (soundsResume == null)
        {
            soundsResume = new List<MySound>();
        }
        volume = MyGameManager.soundVolume;
        audio.volume = _volume * localVolume;
        if (!sounds.Contains(this))
        {
            sounds.Add(this);
        }
        if (is2DSound)
        {
            GetComponent<AudioSource>().spatialBlend = 0;
        }
        if (audio.clip != null && !multipleSounds.Contains(audio.clip))
        {
            multipleSounds.Add(audio.clip);
        }

        // Renaming lets the static stop(name) find this sound by its clip name, since that method
        // matches GameObject names.
        if (renameAsClipName && audio.clip != null)
        {
            name = audio.clip.name;
        }
    }

    public void play(float delay = 0)
    {
        if(!gameObject.activeSelf)
        {
            return;
        }
        playArray(multipleSounds.Count - 1, delay);
    }
    public void playArray(int index, float delay = 0)
    {
        audio.volume = _volume * localVolume;
        // Any out-of-range index falls back to the last clip; for example, index 5 with three
        // clips plays index 2.
        if (index < 0 || index > multipleSounds.Count - 1)
        {
            index = multipleSounds.Count - 1;
        }
        audio.clip = multipleSounds[index];

        // A delayed sound always uses PlayDelayed. Without a delay, a GUI sound uses PlayOneShot
        // so that quick repeats overlap instead of restarting the clip.
        if (delay > 0)
        {
            audio.PlayDelayed(delay);
        }
        else if (!isGuiSound)
        {
            audio.Play();
        }
        else
        {
            audio.PlayOneShot(audio.clip);
        }
    }

    public void playRandom(float delay = 0)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (multipleSounds.Count <= 0)
        {
            return;
        }
        // The integer overload excludes its upper bound, so the index runs from 0 to Count - 1.
        int randomIndex = UnityEngine.Random.Range(0, multipleSounds.Count);
        playArray(randomIndex, delay);
    }

    public void stop()
    {
        audio.Stop();
    }
    public void pause()
    {
        audio.Pause();
    }

    public bool isPlaying
    {
        get
        {
            return audio.isPlaying;
        }
    }

    public static void stop(string name)
    {
        if (sounds == null)
            return;

        foreach (MySound sound in sounds)
        {
            if (sound.gameObject.name == name)
            {
                sound.audio.Stop();
                return;
            }
        }
    }

    public static void stopAll()
    {
        if (sounds == null)
            return;
        foreach (MySound sound in sounds)
        {
            sound.audio.Stop();
        }
    }

    public static void pauseAll(List<MySound> ignoreSounds = null)
    {
        if (sounds == null)
            return;
        foreach (MySound sound in sounds)
        {
            if (ignoreSounds != null)
            {
                if (ignoreSounds.Contains(sound))
                {
                    continue;
                }
            }
            // GUI sounds and sounds in ignoreSounds keep playing and are not recorded for resume.
            if (sound.audio.isPlaying && !sound.isGuiSound)
            {
                sound.audio.Pause();
                soundsResume.Add(sound);
            }
        }
    }
    public static void resumeAll()
    {
        if (soundsResume == null)
            return;
        foreach (MySound sound in soundsResume)
        {
            // OnDestroy removes a sound only from sounds, so a sound destroyed after pausing stays
            // in this list. A destroyed object compares equal to null and is skipped here.
            if (sound != null)
            {
                sound.audio.volume = volume * sound.localVolume;
                // play sets the clip to the last entry of multipleSounds and does nothing while
                // the object is inactive, so a sound paused on another clip comes back playing the
                // default clip.
                sound.play();
            }
        }

        soundsResume.Clear();
    }
    private void OnDestroy()
    {
        if(sounds != null)
            sounds.Remove(this);
    }

    public static void clearResumeList()
    {
        soundsResume.Clear();
    }
}
