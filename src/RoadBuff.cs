/*
 * A pickup that, when the player touches it, spawns a pickup effect and applies the effect named
 * by buffName. That is strong, speed-up, fire or wing on the player controller, or a pooled Rocket
 * placed 0.35 above it. It then returns to the pool, as it also does once 15 units behind the
 * player.
 */
using UnityEngine;

public class RoadBuff : MonoBehaviour {
	public CoinPickup eatCoinEffect;
	public string buffName;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if( GameManager.Instance.m_PlayerController.transform.position.x - this.transform.position.x > 15 )
		{
			ObjectPooler.instance.DestroyGameObject(gameObject);
		}
	}

	void OnTriggerEnter(Collider other){
		if (other.tag.Equals ("Player")) {
			Instantiate(eatCoinEffect,transform.position,Quaternion.identity);
			// A buffName matching none of these still shows the effect and removes the pickup,
			// with no buff.
			if(buffName.Equals("StrongBuff")){
				GameManager.Instance.m_PlayerController.CarStrong();
			}	else if(buffName.Equals("SpeedBuff")){
				GameManager.Instance.m_PlayerController.CarSpeedUp();
			}	else if(buffName.Equals("BulletBuff")){
				GameManager.Instance.m_PlayerController.CarFire();
			}	else if(buffName.Equals("RocketBuff")){
				GameObject r = ObjectPooler.instance.GetPooledGameObject("Rocket");
				r.transform.position = transform.position + new Vector3(0, 0.35f, 0);
			}else if(buffName.Equals("WingBuff")){
				GameManager.Instance.m_PlayerController.CarWing();
			}
			ObjectPooler.instance.DestroyGameObject(gameObject);
		}
	}
}
