/*
 * Plays a clip picked at random from sounds. The int form of Random.Range excludes sounds.Count,
 * so every index is valid.
 */
using UnityEngine;
using System.Collections.Generic;

public class GunSound : MonoBehaviour {
	public List<AudioClip> sounds;
	// Use this for initialization
	AudioSource audio;
	void Start () {
		audio = GetComponent<AudioSource> ();
	}

	public void PlaySoundRound(){
		audio.PlayOneShot (sounds [Random.Range (0, sounds.Count)]);
	}
}
