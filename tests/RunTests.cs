/*
 * Drives whole runs through the GameTest helpers and checks game state after simulated time:
 * collisions, coins, power-ups, weapons, monsters, planes and bosses. Each test starts a run,
 * places prefabs at offsets from the bike's x in one of the fixed lanes, then swipes, presses
 * GamePanel buttons or waits. It then reads shared static state such as Config.coinNum and
 * Config.gameStage, UI labels and the live objects in Engine.Objects. Prefabs leave the pool named
 * with "(Clone)", which is how the tests find them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The lanes' z where the traffic manager places cars, rocks and coins.
public class RunTests : GameTest
{
	/// <summary>
	/// The bike starts in lane[1], since a coin placed there is collected without steering. One
	/// left swipe moves it into lane[0].
	/// </summary>
	static readonly float[] lane = { 1.9f, 0.72f, -0.72f, -1.82f };

	[Fact]
	public void J5_SideHitKnocksACarForACoinAndAHeadOnHitEndsTheRun()
	{
		GameManager gm = StartRun();
		CarController bike = gm.m_PlayerController;
		// Two cars sit ahead in lane[3], away from the bike: a slow one at +20 and a faster one
		// behind it at +17.
		RoadCar front = Spawn("CityCar", bike.transform.position.x + 20, 0, lane[3]).GetComponent<RoadCar>();
		RoadCar rear = Spawn("Jeep", bike.transform.position.x + 17, 0, lane[3]).GetComponent<RoadCar>();
		front.mSpeed = 2;
		rear.mSpeed = 6;
		Spawn("CityCar", bike.transform.position.x + 1, 0, lane[0]).GetComponent<RoadCar>().RoadSpeed();
		// The swipe drives the bike sideways into the car beside it in lane[0]. That side hit is
		// expected to earn one coin and keep the run going.
		Player.Swipe("left");
		Player.Wait(0.3f);

		Assert.Equal(1, Config.coinNum);
		Assert.Equal("1", gm.coinLabel.text);
		// The speeds of the two lane[3] cars are expected to swap, 2 and 6 becoming 6 and 2.
		Assert.Equal(6, front.mSpeed);
		Assert.Equal(2, rear.mSpeed);
		Assert.Equal(E_GameStage.GameRun, Config.gameStage);

		// The bike now rides in lane[0], so this car 6 units ahead is met head-on.
		Spawn("CityCar", bike.transform.position.x + 6, 0, lane[0]);
		Player.Wait(1);
		Assert.Equal(E_GameStage.GameFail, Config.gameStage);
		Assert.Equal("cardie", bike.GetComponent<Animator>().lastTrigger);
		Assert.True(gm.endPanel.gameObject.activeSelf);
		Assert.Equal(gm.scoreNum.ToString(), gm.endPanel.scoreLabel.text);
	}

	[Theory]
	[InlineData("CityBus")]
	[InlineData("Rock")]
	public void SideHitOnAHeavierCarOrARockEndsTheRun(string obstacle)
	{
		GameManager gm = StartRun();
		// The obstacle is placed alongside the bike in lane[0], as in J5, so only its type decides
		// the outcome.
		Spawn(obstacle, gm.m_PlayerController.transform.position.x + 1, 0, lane[0]);
		Player.Swipe("left");
		Player.Wait(0.3f);

		Assert.Equal(E_GameStage.GameFail, Config.gameStage);
		Assert.Equal(0, Config.coinNum);
	}

	[Fact]
	public void J6_CoinsCountOnceAndThePlaneDropsCoinsToPickUp()
	{
		GameManager gm = StartRun();
		CarController bike = gm.m_PlayerController;
		Spawn("Coin", bike.transform.position.x + 3, 0, lane[1]);
		Player.Wait(0.5f);
		Assert.Equal(1, Config.coinNum);
		Assert.Equal("1", gm.coinLabel.text);

		// The plane starts 10 units behind the bike and 3 up, over the bike's lane.
		Spawn("CoinPlane", bike.transform.position.x - 10, 3, 0.7f);
		Player.Wait(3);
		Assert.Equal(1, Player.Out("CoinPlane"));
		Assert.True(Player.Out("DropCoin") > 0);
		Player.Wait(3);
		// Between 1 and 8 dropped coins are expected to remain in the scene. The coin count must
		// also grow past the first coin.
		Assert.InRange(Engine.Objects.Count(go => go.name == "DropCoin(Clone)"), 1, 8);
		Assert.True(Config.coinNum > 1);
		Assert.Equal(E_GameStage.GameRun, Config.gameStage);
	}

	[Fact]
	public void J7_PowerUpsStrongWeaponsAndSpeed()
	{
		GameManager gm = StartRun();
		CarController bike = gm.m_PlayerController;
		Spawn("StrongBuff", bike.transform.position.x + 3, 0, lane[1]);
		Player.Wait(0.5f);
		Assert.Equal(E_CarState.Strong, bike.carState);
		Assert.True(bike.robotBody.gameObject.activeSelf);
		RoadCar bus = Spawn("CityBus", bike.transform.position.x + 6, 0, lane[1]).GetComponent<RoadCar>();
		Player.Wait(1);
		// While strong, the bike rides through a bus in its own lane. It must either be more than
		// 3 units past the bus or have removed it.
		Assert.True(bike.transform.position.x > bus.transform.position.x + 3 || !bus.gameObject.activeSelf);
		Assert.Equal(E_GameStage.GameRun, Config.gameStage);

		// Fire needs no rocket or wingman first. A null result from Press is what the test
		// accepts.
		Assert.Null(Player.Press("GamePanel", "ButtonFire"));
		Player.Press("GamePanel", "ButtonRocket");
		Player.Press("GamePanel", "ButtonWing");
		Player.Wait(0.5f);
		Assert.True(Player.Out("Bullet") > 0);
		Assert.Equal(1, Player.Out("Rocket"));
		Assert.Equal(1, Player.Out("WingMan"));

		// About 4.1 s after the pickup, the bike should be in StrongLater, still super, and Run
		// again 3 s later.
		Player.Wait(3.6f);
		// The wingman keeps close behind the bike, within the road, and keeps firing from its height.
		Transform wing = Engine.Objects.First(go => go.name == "WingMan(Clone)").transform;
		Assert.True(wing.gameObject.activeSelf);
		Assert.InRange(bike.transform.position.x - wing.position.x, 0, 6);
		Assert.InRange(wing.position.z, -1.9f, 1.9f);
		// Bullets from the wingman start 1 unit below its height, so active bullets at that y are
		// counted.
		Assert.True(Engine.Objects.Count(go => go.name == "Bullet(Clone)" && go.activeSelf && Mathf.Abs(go.transform.position.y - (wing.position.y - 1)) < 0.01f) > 3);
		Assert.Equal(E_CarState.StrongLater, bike.carState);
		Assert.True(bike.isSuper);
		Player.Wait(3);
		Assert.Equal(E_CarState.Run, bike.carState);
		Assert.False(bike.isSuper);

		Spawn("SpeedBuff", bike.transform.position.x + 3, 0, lane[1]);
		Player.Wait(0.5f);
		Assert.Equal(E_CarState.SpeedUp, bike.carState);
		Assert.Equal(30, bike.mSpeed);
	}

	[Fact]
	public void J8_MonstersLandAndChargeAndPlanesFire()
	{
		GameManager gm = StartRun();
		CarController bike = gm.m_PlayerController;
		Spawn("DropMonster", bike.transform.position.x + 15, 8, lane[3]);
		Spawn("RoadPlane", bike.transform.position.x + 50, 4, bike.transform.position.z);
		Player.Wait(1.2f);
		Assert.True(Player.Out("LandEffect") > 0);
		Assert.True(Player.Out("PlaneBullet") > 0);
		Assert.Equal(E_GameStage.GameRun, Config.gameStage);
		// A bullet flies back and down along its gun's tilt of 20 degrees.
		Transform shot = Engine.Objects.Last(go => go.name == "PlaneBullet(Clone)" && go.activeSelf).transform;
		Vector3 from = shot.position;
		Engine.Step();
		// The slope is measured over a single engine step. Back and down both shrink, so dy/dx is
		// positive, tan 20° ≈ 0.364, to 3 decimals.
		Assert.Equal(System.Math.Tan(20 * System.Math.PI / 180), (shot.position.y - from.y) / (shot.position.x - from.x), 3);

		// A road monster in the bike's lane, 8 units ahead, ends the run within 0.6 s.
		Spawn("RoadMonster", bike.transform.position.x + 8, 0, lane[1]);
		Player.Wait(0.6f);
		Assert.Equal(E_GameStage.GameFail, Config.gameStage);

		RoadMonster monster = Spawn("RoadMonster", bike.transform.position.x + 30, 0, lane[1]).GetComponent<RoadMonster>();
		Player.Wait(3);
		Assert.False(monster.gameObject.activeSelf);
		// The die effect is matched to this monster by its particle start colour.
		Assert.Contains(Engine.Objects, go => go.name == "DieEffect(Clone)" && go.GetComponent<ParticleSystem>().startColor.Equals(monster.dieExpColor));
	}

	[Fact]
	public void J9_BossKeepsPaceFiresAndExplodesUnderRockets()
	{
		GameManager gm = StartRun();
		CarController bike = gm.m_PlayerController;
		BossMonster boss = Spawn("Boss1", bike.transform.position.x + 55, 0, 0).GetComponent<BossMonster>();
		// The flag is set by hand because the boss is spawned directly rather than by the traffic
		// manager.
		gm.roadCarManager.hasBoss = true;
		Player.Swipe("right");
		// A bullet fired where the boss fires lands, slides back and returns to the pool.
		Spawn("BossBullet", bike.transform.position.x + 12, 3, 0);
		Player.Wait(5.9f);
		// After about 6 s the boss is expected to hold station roughly 12 units ahead of the bike.
		Assert.InRange(boss.transform.position.x - bike.transform.position.x, 11.5f, 12.5f);

		Player.Wait(0.2f);
		Assert.True(boss.transform.position.z > 0);
		// Exactly one BossBullet clone exists, so the boss's shot reused the pooled bullet instead
		// of creating another.
		GameObject reused = Assert.Single(Engine.Objects, go => go.name == "BossBullet(Clone)");
		Assert.True(reused.activeSelf);
		Assert.InRange(reused.transform.position.y, 0, 2.5f);

		Player.Press("GamePanel", "ButtonFire");
		// One fire press and three rockets are expected to bring the boss's blood to 0 within a
		// second.
		for (int i = 0; i < 3; i++)
			Player.Press("GamePanel", "ButtonRocket");
		Player.Wait(1);
		Assert.False(boss.gameObject.activeSelf);
		Assert.False(gm.roadCarManager.hasBoss);
		Assert.Equal(1, Player.Out("DieEffect"));
		Assert.Contains("blood === 0", Log.ToString());
		Assert.Equal(E_GameStage.GameRun, Config.gameStage);
	}

	[Fact]
	public void J9_AFiringOldBossShootsBulletsThatFallEachTimeTheyAreTaken()
	{
		GameManager gm = StartRun();
		CarController bike = gm.m_PlayerController;
		// The bullet prefab is built in code and registered with the pool, so the boss's mBullet
		// name resolves to it.
		GameObject bullet = Engine.Prefab(new GameObject("OldBossBullet"));
		bullet.AddComponent<OldBossMonsterBullet>();
		ObjectPooler.instance.pooledPrefabs.Add(bullet);
		OldBossMonster boss = new GameObject("OldBoss").AddComponent<OldBossMonster>();
		boss.mIsFire = true;
		boss.mBullet = "OldBossBullet";
		boss.firePos = boss.transform;
		boss.transform.position = new Vector3(bike.transform.position.x + 6, 3, lane[0]);
		Player.Wait(1);
		// Two bullets in the first second, and the first has already fallen to y 0.
		Assert.Equal(2, Player.Out("OldBossBullet"));
		Transform shot = Engine.Objects.First(go => go.name == "OldBossBullet(Clone)").transform;
		Assert.Equal(0, shot.position.y);

		// Returning the bullet to the pool lets the firing boss take it again. 0.45 s later it is
		// back in flight between the boss's height of 3 and the ground.
		ObjectPooler.instance.DestroyGameObject(shot.gameObject);
		Player.Wait(0.45f);
		Assert.True(shot.gameObject.activeSelf);
		Assert.InRange(shot.position.y, 0.1f, 2.9f);
	}
}
