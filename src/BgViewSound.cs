using UnityEngine;

/// <summary>
/// Background music, played by the AudioSource on this object.
/// </summary>
public class BgViewSound : MonoBehaviour {
	AudioSource audioSource;

	void Awake () {
		audioSource = GetComponent<AudioSource>();
	}

	public void OpenMusic (bool open) {
		if (open) {
			audioSource.Play();
		} else {
			audioSource.Stop();
		}
	}
}
