/*
 * Plays UI sound effects through the one AudioSource on this object, reached through the static
 * instance that Awake sets.
 */
using UnityEngine;

public class UISound : MonoBehaviour {

	public static UISound instance; 
	public AudioClip winSound;
	public AudioClip coinUISound;
	public AudioClip eatCoinSound;
	public AudioClip[] buttonSound;
	AudioSource audioSource;

	void Awake(){
		instance = this;
		audioSource = GetComponent<AudioSource>();
	}
	
	/// <summary>
	/// Type 0 plays the win sound, 1 the coin sound at 0.15 volume, 2 the coin pickup and 8 a
	/// random button clip. Any other type plays nothing.
	/// </summary>
	public void PlaySoundByType(int type){
    	switch(type){
    		case 0:
    			audioSource.PlayOneShot(winSound);
    		break;
    		case 1:
    			audioSource.PlayOneShot(coinUISound , 0.15f);
    		break;
    		case 2:
    			audioSource.PlayOneShot(eatCoinSound);
    		break;
    		case 8:
    			audioSource.PlayOneShot(buttonSound[Random.Range(0,buttonSound.Length)]);
    		break;
    	}
    }
}
