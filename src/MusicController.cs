/*
 * Each fixed step starts any music or ambient sound whose scheduled start time has passed. It then
 * sets the next start to the current time plus the clip length plus the interval. Music plays only
 * while tutorialQuest is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicController : MonoBehaviour {

	public List<MusicEnterval> musics;
	public List<SoundEnterval> sounds;

	private void FixedUpdate () {
		var curTime = Time.time;
		var length = 0f;

		if (MyPlayer.instance.tutorial.tutorialQuest)
		{
			foreach (var music in musics)
			{
				if (music.startTime <= curTime)
				{
					// Stops the current clip before choosing a new one at random, which may be the
					// same clip again.
					music.clips[music.selectClip].stop();
					music.selectClip = Random.Range(0, music.clips.Count);
					music.clips[music.selectClip].play();
					length = music.clips[music.selectClip].audio.clip.length;
					// Example: a 120 s clip with a 30 s interval started at 10 s is next due at
					// 160 s.
					music.startTime = curTime + length + music.interval;
				}
			}
		}

		foreach (var sound in sounds)
		{
			if (sound.startTime <= curTime)
			{
				sound.clip.playRandom();
				length = sound.clip.audio.clip.length;
				sound.startTime = curTime + length + sound.interval;
			}
		}
	}
}
