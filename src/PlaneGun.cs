/*
 * Fire spawns a pooled bullet with this transform's position and rotation every 0.2 s after 0.5 s,
 * and StopFire cancels it. Fire does not cancel first, so calling it twice schedules two streams.
 */
using UnityEngine;

public class PlaneGun : MonoBehaviour {
	public string bulletPrefab;
	// Use this for initialization
	void Start () {
	
	}

	public void Fire(){
		InvokeRepeating("createBullets", 0.5f, 0.2f);
	}

	public void StopFire(){
		CancelInvoke("createBullets");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void createBullets(){
		PlaneBullet bullet = ObjectPooler.instance.GetPooledGameObject(bulletPrefab).GetComponent<PlaneBullet>();
		bullet.gameObject.transform.position = this.transform.position;
		bullet.gameObject.transform.rotation = this.transform.rotation;
	}
}
