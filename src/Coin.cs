/*
 * A pickup coin. When the player's collider enters its trigger, it spawns a pickup effect, adds
 * count to the coin total and plays an optional sound, then hides its visual child and returns to
 * the pool 1.5 s later. OnEnable resets the hit flag and shows the child again, so a pooled
 * instance can be collected again.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	public CoinPickup eatCoinEffect;
	public int count = 1;
	public AudioClip eatCoinSounds;
	AudioSource audioSource;
	bool  isCollidered;
	// Use this for initialization
	void Start () {
		audioSource = GetComponent<AudioSource> ();
		isCollidered = false;
	}

	void OnEnable(){
		isCollidered = false;
		this.transform.GetChild (0).gameObject.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
		if( GameManager.Instance.m_PlayerController.transform.position.x - this.transform.position.x > 15 )
		{
			ObjectPooler.instance.DestroyGameObject(gameObject);
			CancelInvoke("DestroyCoin");
		}
	}


	void OnTriggerEnter(Collider other){
		if (other.tag.Equals ("Player") && !isCollidered) {
			Instantiate(eatCoinEffect, this.transform.position, Quaternion.identity);
			GameManager.Instance.UpdateCoin(count);
			if (eatCoinSounds) {
				audioSource.PlayOneShot(eatCoinSounds);
			}
			// Set before the delayed return, so further trigger hits during the 1.5 s wait add no
			// more coins.
			isCollidered = true;
			this.transform.GetChild(0).gameObject.SetActive(false);
			Invoke("DestroyCoin",1.5f);
		}
	}

	void DestroyCoin(){
		ObjectPooler.instance.DestroyGameObject(gameObject);
	}
}
