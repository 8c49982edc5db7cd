/*
 * Creates the player on Awake, then each frame advances the player's whole-second game clock and
 * asks the animal and chest managers to check spawns against it. The static settings read and
 * write PlayerPrefs and save at once; setting useIK also raises EventUpdateUseIK.
 */
using UnityEngine;

public class MyGameManager : MonoBehaviour
{
    private float timeFraction;

    public static bool useIK
    {
        // The setting is stored as an int where 1 means on, and a missing key reads as on.
        get { return PlayerPrefs.GetInt("UseIK", 1) == 1; }
        set
        {
            PlayerPrefs.SetInt("UseIK", value ? 1 : 0);
            PlayerPrefs.Save();
            Events.instance.Raise(new EventUpdateUseIK());
        }
    }

    public static float musicVolume
    {
        get { return PlayerPrefs.GetFloat("MusicVolume", 1f); }
        set
        {
            PlayerPrefs.SetFloat("MusicVolume", value);
            PlayerPrefs.Save();
        }
    }

    public static float soundVolume
    {
        get { return PlayerPrefs.GetFloat("SoundVolume", 1f); }
        set
        {
            PlayerPrefs.SetFloat("SoundVolume", value);
            PlayerPrefs.Save();
        }
    }

    private void Awake()
    {
        MyPlayer.instance = new MyPlayer();
    }

    /// <summary>
    /// The clock moves in whole seconds; the fraction waits for the next frames.
    /// </summary>
    private void Update()
    {
        var player = MyPlayer.instance;
        this.timeFraction += Time.deltaTime;
        // Example: with frames of 0.4 s the fraction goes 0.4, then 0.8, then 1.2. At 1.2 the
        // clock gains 1 second and 0.2 is kept.
        long seconds = (long)this.timeFraction;
        if (seconds > 0)
        {
            player.time += seconds;
            this.timeFraction -= seconds;
        }
        // The managers check every frame, even when the clock did not move.
        player.animalsManager.CheckSpawn(player.time);
        player.chestManager.CheckSpawn(player.time);
    }
}
