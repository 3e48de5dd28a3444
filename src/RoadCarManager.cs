/*
 * Spawns traffic, pickups and enemies ahead of the player during a run. StartSpawnCar picks the
 * theme's car list and schedules CreateCar on a repeating timer. Each CreateCar rolls per lane for
 * coins, a rock, a buff or a traffic car, then may add a plane and monsters. Update stops the
 * timer on fail and, during a run, places a coin plane and bosses at score and distance
 * milestones, with hasBoss and hasCoinPlane preventing repeats. Every object comes from
 * ObjectPooler by prefab name.
 */
using UnityEngine;
using System.Collections.Generic;


public class RoadCarManager : MonoBehaviour {
	public static RoadCarManager Instance;
	public List<string> treeRoadCars;
	public List<string> cityRoadCars;
	public List<string> desertRoadCars;

	public string coinPrefab = "Coin";	
	public List<string> dropMonsterPrefab;
	public List<string> roadMonsterPrefab;
	public string rockPrefab;
	public string coinPlane;

	public string strongBuff = "StrongBuff";
	public string speedBuff = "SpeedBuff";
	public string rocketBuff = "RocketBuff";
	public string bulletBuff = "BulletBuff";
	public List<string> roadPlanes;

	public List<string> bossMonstePrefab;
	
	/// <summary>
	/// Seconds between CreateCar calls; spawnCarDelay is the wait before the first one, so the
	/// defaults fire at 3, 13, 23 seconds and so on.
	/// </summary>
	public float carGaps = 10f;
	public float spawnCarDelay = 3f;
	/// <summary>
	/// Lane z positions in the same left-to-right order as CarController's lane table.
	/// </summary>
	private float[] carPosZ;
	/// <summary>
	/// Number of lanes rolled per CreateCar, matching the four entries of carPosZ.
	/// </summary>
	private int carZLenth = 4;

	[HideInInspector]
	public bool hasBoss = false;
	[HideInInspector]
	public bool hasCoinPlane = false;
	/// <summary>
	/// bossFloatX adds up distance driven without a boss; its whole part, bossIntX, is what the
	/// milestone checks use.
	/// </summary>
	private float bossFloatX;
	private int bossIntX;

	List<string> roadCars;
	void Awake()
	{
		Instance = this;
		carPosZ = new float[]{1.9f,.72f,-.72f,-1.82f};

		
		roadCars = cityRoadCars;
	}
	// Start spawn Car
	public void StartSpawnCar()
	{
		switch (Config.currentThemeType)
		{
		case E_ThemeType.City:
			roadCars = cityRoadCars;
			break;
		case E_ThemeType.Desert:
			roadCars = desertRoadCars;
			break;
		case E_ThemeType.Tree:
			roadCars = treeRoadCars;
			break;
		default:
			break;
		}
		InvokeRepeating("CreateCar",spawnCarDelay,carGaps);
		hasCoinPlane = false;
		hasBoss = false;
		bossFloatX = 0;
		bossIntX = 0;
	}

	void Update()
	{
		// Stop Spawn Car
		if (Config.gameStage == E_GameStage.GameFail) 
		{
			// Cancelled on every fail frame, so StartSpawnCar must schedule spawning again for the
			// next run.
			CancelInvoke("CreateCar");
		}
		if (Config.gameStage != E_GameStage.GameRun) 
		{
			return;
		}

		// Score is an int that changes each frame, so this matches on frames where it equals a
		// multiple of 350 above 200. The plane appears 10 behind the car at height 3, with z
		// between -1.75 and 2.1.
		if (!hasBoss && !hasCoinPlane && ((GameManager.Instance.scoreNum > 200) && (GameManager.Instance.scoreNum % 350== 0))) 
		{
			CoinPlane tmpPlane = ObjectPooler.instance.GetPooledGameObject(coinPlane).GetComponent<CoinPlane>();
			tmpPlane.gameObject.transform.position = new Vector3(GameManager.Instance.m_PlayerController.transform.position.x - 10,3,Random.Range(0,3.85f) - 1.75f);
			hasCoinPlane = true;
		}

		// next is create Boss
		if (!hasBoss && (bossIntX > 200) && (bossIntX % 500 == 0)) 
		{
			// Bosses appear at bossIntX 500, 1000 and so on, in list order: 500 picks index 0 and
			// 1000 picks index 1. Past the end of the list, an index from 5 up to Count - 1 is
			// chosen at random.
			int rand = bossIntX / 500 - 1;
			if (rand > bossMonstePrefab.Count - 1) 
			{
				rand = Random.Range(5,bossMonstePrefab.Count);
			}
			BossMonster boss = ObjectPooler.instance.GetPooledGameObject(bossMonstePrefab[rand]).GetComponent<BossMonster>();
			boss.gameObject.transform.position = new Vector3(GameManager.Instance.m_PlayerController.transform.position.x + 55,0,0);

			hasBoss = true;

			// Adding 5 moves the counter off the multiple, for example 500 to 505, so the same
			// milestone does not fire again once the boss is gone.
			bossFloatX += 5f;
			bossIntX = (int)bossFloatX;
		}
		if (!hasBoss) 
		{
			// Grows only while no boss is present, by mSpeed * deltaTime, so bosses are spaced by
			// boss-free distance.
			bossFloatX += Time.deltaTime * GameManager.Instance.m_PlayerController.mSpeed;
			bossIntX = (int)bossFloatX;
		}
	}

	public void CreateCar()
	{
		if (GameManager.Instance.IsTutorial)
		{
			return;
		}
		bool hasCoin = false;
		bool hasBuff = false;
		for (int i = 0;i < carZLenth;i++)
		{

			
			// Each lane rolls in [0,5). From 3 to 3.9 it places coins once per call past x 100;
			// from 3.5 to 4 a rock unless a boss is present; from 4 to 4.6 one buff; 3 or below
			// and 4.6 or above give a traffic car. A roll of 3.2 with coins already placed gives
			// nothing.
			float randNum = Random.Range(0f,5f);
			if ((randNum > 3f) && (randNum < 4.6f)) 
			{
				if ((randNum > 3f) && (randNum < 3.9f) && (!hasCoin)) 
				{
					if (GameManager.Instance.m_PlayerController.transform.position.x > 100)
					{
						// Places 1 to 4 coins, since the int maximum is exclusive, spaced 1.5
						// apart starting 30 ahead.
						int coinLenth = Random.Range(1,5);
						for (int j = 0; j < coinLenth; j++)
						{
							Coin tmpCoin = ObjectPooler.instance.GetPooledGameObject(coinPrefab).GetComponent<Coin>();
							tmpCoin.gameObject.transform.position = new Vector3(GameManager.Instance.m_PlayerController.transform.position.x + 30 + j * 1.5f,0,carPosZ[i]);
						}
						hasCoin = true;
						continue;
					}
				}
				if ((randNum > 3.5f) && (randNum < 4)) 
				{
					// generate rock block
					if (!hasBoss)
					{
						RoadBlock roadBlock = ObjectPooler.instance.GetPooledGameObject(rockPrefab).GetComponent<RoadBlock>();
						roadBlock.gameObject.transform.position = new Vector3(GameManager.Instance.m_PlayerController.transform.position.x + 30+Random.Range(0,15),0,carPosZ[i]);
					}
				}else if ((randNum >= 4) && (randNum < 4.6f) && (!hasBuff)) 
				{
					// generate buff
					if ((randNum >= 4) && (randNum < 4.15f)) 
					{
						// Buff distance thresholds are rocket past 600, strong past 1000, speed
						// past 300 and bullet past 80. Each buff is skipped during the state it
						// would conflict with.
						if ((GameManager.Instance.m_PlayerController.transform.position.x > 600 ) && (GameManager.Instance.m_PlayerController.carState != E_CarState.SpeedUp))
						{
							RoadBuff roadBuff = ObjectPooler.instance.GetPooledGameObject(rocketBuff).GetComponent<RoadBuff>();
							roadBuff.gameObject.transform.position = new Vector3(GameManager.Instance.m_PlayerController.transform.position.x + 20+Random.Range(0,10),0,carPosZ[i]);
						}
					}
					if ((randNum >= 4.15f) && (randNum < 4.3f)) 
					{
						if ((GameManager.Instance.m_PlayerController.transform.position.x > 1000 ) && (GameManager.Instance.m_PlayerController.carState != E_CarState.SpeedUp))
						{
							RoadBuff roadBuff = ObjectPooler.instance.GetPooledGameObject(strongBuff).GetComponent<RoadBuff>();
							roadBuff.gameObject.transform.position = new Vector3(GameManager.Instance.m_PlayerController.transform.position.x + 20+Random.Range(0,10),0,carPosZ[i]);
						}
					}
					if ((randNum >= 4.3f) && (randNum < 4.45f)) 
					{
						if ((GameManager.Instance.m_PlayerController.transform.position.x > 300 ) && (GameManager.Instance.m_PlayerController.carState != E_CarState.Strong))
						{
							RoadBuff roadBuff = ObjectPooler.instance.GetPooledGameObject(speedBuff).GetComponent<RoadBuff>();
							roadBuff.gameObject.transform.position = new Vector3(GameManager.Instance.m_PlayerController.transform.position.x + 20+Random.Range(0,10),0,carPosZ[i]);
						}
					}
					if ((randNum >= 4.45f) && (randNum < 4.6f)) 
					{
						if ((GameManager.Instance.m_PlayerController.transform.position.x > 80) && (GameManager.Instance.m_PlayerController.carState != E_CarState.Strong) && (GameManager.Instance.m_PlayerController.carState != E_CarState.SpeedUp))
						{
							RoadBuff roadBuff = ObjectPooler.instance.GetPooledGameObject(bulletBuff).GetComponent<RoadBuff>();
							roadBuff.gameObject.transform.position = new Vector3(GameManager.Instance.m_PlayerController.transform.position.x + 20+Random.Range(0,10),0,carPosZ[i]);
						}
					}
					// Set whenever the buff band is rolled, even if distance or state blocked the
					// spawn, so only one buff roll counts per call.
					hasBuff = true;
				}
			}else
			{
				if (!hasBoss)
				{
					// Any entry of roadCars can be chosen, since the int maximum is exclusive.
					RoadCar tmpCar = ObjectPooler.instance.GetPooledGameObject(roadCars[Random.Range(0,roadCars.Count)]).GetComponent<RoadCar>();
					tmpCar.gameObject.transform.position = new Vector3(GameManager.Instance.m_PlayerController.transform.position.x + 30+Random.Range(0,10),0,carPosZ[i]);
					tmpCar.RoadSpeed();
				}
			}
		}
		if (!hasBoss) 
		{
			RandPlane();
			RandMonster();
		}
	}

	void RandPlane()
	{
		// No planes before x 200, and the inner check also needs x above 300 and no SpeedUp; the
		// 1-in-10 plane spawns 50 ahead at height 4 in the player's lane.
		if (GameManager.Instance.m_PlayerController.transform.position.x < 200 ) 
		{
			return;
		}
		int rand = Random.Range(0,10);
		if (rand < 1) 
		{
			if ((GameManager.Instance.m_PlayerController.transform.position.x > 300 ) && (GameManager.Instance.m_PlayerController.carState != E_CarState.SpeedUp)) 
			{
				RoadPlane roadPlane = ObjectPooler.instance.GetPooledGameObject(roadPlanes[0]).GetComponent<RoadPlane>();
				roadPlane.gameObject.transform.position = new Vector3(GameManager.Instance.m_PlayerController.transform.position.x+50,4,GameManager.Instance.m_PlayerController.transform.position.z);
			}
		}

	}

	void RandMonster()
	{
		if (GameManager.Instance.m_PlayerController.transform.position.x < 150 ) 
		{
			return;
		}
		int rand = Random.Range(0,9);
		// x is cast before the division, so x = 650 gives level 3 + 2 = 5, capped at 8. A drop
		// monster then appears with chance (level + 1) / 9, here 6/9.
		int level = 3+(int)GameManager.Instance.m_PlayerController.transform.position.x / 300;
		if (level > 8) 
		{
			level = 8;
		}
		if (rand <= level) 
		{
			float range = Random.Range(0f,3.85f) - 1.75f;
			DropMonster monster = ObjectPooler.instance.GetPooledGameObject(dropMonsterPrefab[Random.Range(0,dropMonsterPrefab.Count)]).GetComponent<DropMonster>();
			// Drop monsters start at height 8 and spawn closer as level rises: 26 - level plus 0
			// to 4 ahead.
			monster.gameObject.transform.position = new Vector3(GameManager.Instance.m_PlayerController.transform.position.x + 26- level+Random.Range(0,5),8,range);
		}

		float rand2 = Random.Range(0f,9f);
		// Road monsters from entries 1 onward appear with chance level / 9. Entry 0 is kept for
		// the else branch, which fires past x 500 when rand2 falls in [level, level + 0.5) and
		// uses a narrower ±1.2 z range.
		if (rand2 < level) 
		{
			float range = Random.Range(0f,3.85f) - 1.75f;
			RoadMonster monster = ObjectPooler.instance.GetPooledGameObject(roadMonsterPrefab[Random.Range(1,roadMonsterPrefab.Count)]).GetComponent<RoadMonster>();
			monster.gameObject.transform.position = new Vector3(GameManager.Instance.m_PlayerController.transform.position.x + 30,0,range);
		}else if ((GameManager.Instance.m_PlayerController.transform.position.x > 500) && (rand2 >= level) && (rand2 < level + .5f))
		{
			float range = Random.Range(0f,2.4f) - 1.2f;
			RoadMonster monster = ObjectPooler.instance.GetPooledGameObject(roadMonsterPrefab[0]).GetComponent<RoadMonster>();
			monster.gameObject.transform.position = new Vector3(GameManager.Instance.m_PlayerController.transform.position.x + 35,0,range);
		}
	}

	public void ResetRoadCarManager()
	{
		// Everything spawned for the run before goes back to its pool, so the new run starts on a
		// clear road.
		List<string> pools = new List<string>(treeRoadCars);
		pools.AddRange(cityRoadCars);
		pools.AddRange(desertRoadCars);
		pools.AddRange(dropMonsterPrefab);
		pools.AddRange(roadMonsterPrefab);
		pools.AddRange(roadPlanes);
		pools.AddRange(bossMonstePrefab);
		pools.AddRange(new string[]{coinPrefab, rockPrefab, coinPlane, strongBuff, speedBuff, rocketBuff, bulletBuff});
		foreach (string pool in pools)
		{
			ObjectPooler.instance.DestroyGameObjectByPoolName(pool);
		}
		// Clearing the flags lets the coin plane and boss milestones fire again; the distance
		// counters are reset by StartSpawnCar instead.
		hasBoss = false;
		hasCoinPlane = false;
	}
};
