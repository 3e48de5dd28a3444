/*
 * A coin that falls at downSpeed until y reaches 0 and then rests there. Touching the player
 * spawns a pickup effect, adds count to the coin total, plays an optional sound, hides the visual
 * child and returns it to the pool after 1.5 s. OnEnable resets the ground and hit flags, so a
 * reused instance falls again. It is also returned once 15 units behind the player.
 */
using UnityEngine;

public class DropCoin : MonoBehaviour {
	public float downSpeed;
	bool isGround;
	public CoinPickup eatCoinEffect;
	public int count = 1;
	public AudioClip eatCoinSounds;
	AudioSource audioSource;
	bool  isCollidered;
	Vector3 pos;
	// Use this for initialization
	void Start () {
		audioSource = GetComponent<AudioSource> ();
		isCollidered = false;
	}

	void OnEnable(){
		isGround = false;
		isCollidered = false;
		this.transform.GetChild (0).gameObject.SetActive (true);
	}

	// Update is called once per frame
	void Update () {
		if (!isGround) {
			transform.position += Vector3.down * downSpeed * Time.deltaTime;
			// Clamping keeps a large step from leaving it below ground. For example, y 0.1 with
			// downSpeed 10 and a 0.02 s frame gives -0.1, which is reset to 0.
			if(transform.position.y <= 0){
				transform.position = new Vector3(transform.position.x,0,transform.position.z);
				isGround = true;
			}
		}

		if( GameManager.Instance.m_PlayerController.transform.position.x - this.transform.position.x > 15 )
		{
			ObjectPooler.instance.DestroyGameObject(gameObject);
			CancelInvoke("DestroyCoin");
		}
	}
	
	
	
	void OnTriggerEnter(Collider other){
		if (other.tag.Equals ("Player") && !isCollidered) {
			Instantiate (eatCoinEffect, this.transform.position, Quaternion.identity);
			GameManager.Instance.UpdateCoin (count);
			if (eatCoinSounds) {
				audioSource.PlayOneShot (eatCoinSounds);
			}
			isCollidered = true;
			this.transform.GetChild(0).gameObject.SetActive(false);
			Invoke("DestroyCoin",1.5f);
		}
	}
	
	void DestroyCoin(){
		ObjectPooler.instance.DestroyGameObject(gameObject);
	}
}
