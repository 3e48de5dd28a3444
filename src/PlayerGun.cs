/*
 * Fire spawns a pooled bullet at this position every 0.2 s, starting after 0.2 s, with a random
 * gun sound when gunSound is set. StopFire cancels it.
 */
using UnityEngine;

public class PlayerGun : MonoBehaviour {
	public GunSound gunSound;
	public string bulletPrefab;
	// Use this for initialization
	void Start () {
	
	}

	public void Fire(){
		// Cancelling first stops repeated Fire calls from stacking schedules.
		CancelInvoke("createBullets");
		InvokeRepeating("createBullets", 0.2f, 0.2f);
	}

	public void StopFire(){
		CancelInvoke("createBullets");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void createBullets(){
		BuffBullet bullet = ObjectPooler.instance.GetPooledGameObject(bulletPrefab).GetComponent<BuffBullet>();
		bullet.gameObject.transform.position = this.transform.position;
		if(gunSound != null){
			gunSound.PlaySoundRound();
		}
	}
}
