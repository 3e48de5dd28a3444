/*
 * Moves an enemy along x at mSpeed. With mIsFire set and the enemy under 8 units ahead of the
 * player, it matches the player's speed and drops a pooled mBullet at firePos every 0.5 s. Firing
 * stops on game failure. It returns to the pool once 15 units behind or 75 ahead, clearing
 * RoadCarManager's hasBoss flag.
 */
using UnityEngine;

public class OldBossMonster : MonoBehaviour {
	public float mSpeed = -0.1f;
	public bool  mIsFire;
	float speed;
	public string mBullet;
	public Transform  firePos;
	bool IsFire;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable(){
		IsFire = false;
		speed = mSpeed;
		CancelInvoke("Fire");
	}

	void Update () {
		transform.position = transform.position + Vector3.right * speed * Time.deltaTime;
		if (mIsFire) {
			if(transform.position.x - GameManager.Instance.m_PlayerController.transform.position.x < 8){
				speed = GameManager.Instance.m_PlayerController.mSpeed;
				// IsFire starts the schedule once per enable. Without it, each frame in range
				// would add another repeating Fire.
				if(!IsFire){
					IsFire = true;
					InvokeRepeating("Fire",0.3f,0.5f);
				}

			}	

		}

		if (Config.gameStage == E_GameStage.GameFail) {
			CancelInvoke("Fire");
		}
		if( GameManager.Instance.m_PlayerController.transform.position.x - this.transform.position.x > 15 ||this.transform.position.x - GameManager.Instance.m_PlayerController.transform.position.x > 75 )
		{
			ObjectPooler.instance.DestroyGameObject(gameObject);
			CancelInvoke("Fire");
			RoadCarManager.Instance.hasBoss = false;
		}
	
	}

	void Fire(){
		GameObject b = ObjectPooler.instance.GetPooledGameObject(mBullet);
		b.transform.position = firePos.position;
	}

}
