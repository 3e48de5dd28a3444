/*
 * Moves a pooled object along +x, first at inSpeed. Once it is 12 or more units ahead of the
 * player, it matches the player's speed and drops a pooled coin every 0.3 s, starting after 0.2 s.
 * After eight drops, or on game failure, it stops dropping and leaves at outSpeed. It returns to
 * the pool once 60 units ahead, clearing RoadCarManager's hasCoinPlane flag.
 */
using UnityEngine;

public class CoinPlane : MonoBehaviour {
	public float mSpeed = 10f;
	public float outSpeed = 20f;
	public float inSpeed = 20f;
	public string dropCoin;
	bool isFlyByCar;
	int dropCoinNum;
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable() {
		// Clears any drop schedule left from an earlier use of this pooled instance.
		CancelInvoke("spawnCoin");
		mSpeed = inSpeed;
		isFlyByCar = false;
		dropCoinNum = 0;
	}

	void OnDisable(){
		RoadCarManager.Instance.hasCoinPlane = false;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = transform.position + Vector3.right * mSpeed * Time.deltaTime;
		if (!isFlyByCar) {
			if(transform.position.x - GameManager.Instance.m_PlayerController.transform.position.x >= 12){
				mSpeed = GameManager.Instance.m_PlayerController.mSpeed;
				isFlyByCar = true;
				FlyByCar();
			}
		}

		// Checked every frame, and it stays true once met, so FlyOut sets outSpeed again on each
		// frame.
		if (dropCoinNum >= 8 || Config.gameStage == E_GameStage.GameFail) {
			FlyOut();
		}

		if( transform.position.x - GameManager.Instance.m_PlayerController.transform.position.x > 60 )
		{
			ObjectPooler.instance.DestroyGameObject(gameObject);
			CancelInvoke("spawnCoin");
			RoadCarManager.Instance.hasCoinPlane = false;
		}

	}

	void spawnCoin(){
		DropCoin c = ObjectPooler.instance.GetPooledGameObject(dropCoin).GetComponent<DropCoin>();
		c.gameObject.transform.position = transform.position + new Vector3(0,-0.5f,0);

		dropCoinNum = dropCoinNum + 1;
	}

	void FlyByCar(){
		InvokeRepeating("spawnCoin",0.2f,0.3f);
	}

	void FlyOut(){
		mSpeed = outSpeed;
		CancelInvoke("spawnCoin");
	}


}
