// The scene, as the engine would load it: every object that the game's scripts reach, built in code
// and wired as their fields say. Art, sounds and materials are blank placeholders.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the whole playable scene in code and wires every field the game's scripts read. Build
/// must run first: it creates the shared pooled list and the UI root that the helpers use. It then
/// calls BuildPanels, BuildRoad and BuildPools in that order, because BuildPools writes into
/// gm.prizePanel, which BuildPanels creates. Pool adds each poolable prefab to the list that
/// ObjectPooler searches by name. Many fields therefore hold a pool's name as a string, and each
/// such string must match a name passed to Pool.
/// </summary>
public static class GameScene
{
	static List<GameObject> pooled;
	/// <summary>
	/// The root that the panels hang under; BuildPools also uses it as the parent of flying UI
	/// coins.
	/// </summary>
	static Transform ui;

	public static void Build()
	{
		// A fresh list for each Build. Pool must not run before this line.
		pooled = new List<GameObject>();
		GameManager gm = Add<GameManager>("GameManager");
		gm.sceneCamera = Add<SceneCamera>("Camera");
		gm.sceneCamera.gameObject.AddComponent<AudioListener>();
		Add<ConfigManager>("ConfigManager");
		Add<iCloudGameData>("iCloudGameData");
		UISound uiSound = Add<UISound>("UISound");
		uiSound.gameObject.AddComponent<AudioSource>();
		uiSound.winSound = Clip("win");
		uiSound.coinUISound = Clip("coinUI");
		uiSound.eatCoinSound = Clip("eatCoin");
		uiSound.buttonSound = new[] { Clip("button") };
		// At this point the list is still empty; BuildRoad and BuildPools fill it later.
		Add<ObjectPooler>("ObjectPooler").pooledPrefabs = pooled;
		ui = new GameObject("UI Root").transform;
		gm.coinLabel = Label(ui, "CoinLabel");
		gm.coinLabelAnim = Tween<TweenScale>(gm.coinLabel.gameObject);
		gm.bgMusic = Add<BgViewSound>("BgMusic");
		gm.bgMusic.gameObject.AddComponent<AudioSource>();
		gm.txtHigh = Engine.Prefab(new GameObject("TxtHigh")).AddComponent<TxtHighObj>();
		gm.read = new Texture2D(64, 64);

		var characters = new List<Character> { Showcase("001"), Showcase("002"), Showcase("003"), Showcase("004") };
		// Car takes id, speed, weight and theme. For example, "004" gets speed 18, weight 3 and
		// the City theme.
		gm.playerCharacters = new[] {
			Car("001", 15, 2, E_ThemeType.City), Car("002", 16, 3, E_ThemeType.Desert),
			Car("003", 14, 4, E_ThemeType.Tree), Car("004", 18, 3, E_ThemeType.City) };
		// Must run before BuildPools, which sets gm.prizePanel.coinUIFlyPrefab.
		BuildPanels(gm, characters);
		BuildRoad(gm);
		BuildPools(gm);
	}

	static void BuildPanels(GameManager gm, List<Character> characters)
	{
		// Every panel starts inactive under the UI root.
		LoadingPanel loading = gm.loadingPanel = Add<LoadingPanel>("LoadingPanel", ui, false);
		// Through Tween, each finished tween calls the named method on the receiver, here the
		// loading panel's own object.
		loading.bgTweens = Tween<TweenAlpha>(Obj("Bg", loading.transform), loading.gameObject, "SetBgActiveFalse");
		loading.titleTweens = Tween<TweenPosition>(Label(loading.transform, "Title", "ENDLESS ROAD").gameObject, loading.gameObject, "SetPanelActiveFalse");

		gm.startPanel = Add<StartPanel>("StartPanel", ui, false);
		Label(gm.startPanel.transform, "Hint", "TAP TO START");

		GamePanel game = gm.gamePanel = Add<GamePanel>("GamePanel", ui, false);
		game.scoreLabel = Label(game.transform, "ScoreLabel");
		game.handLeft = Sprite(game.transform, "HandLeft", "handLeft", false);
		game.handRight = Sprite(game.transform, "HandRight", "handRight", false);
		game.handUp = Sprite(game.transform, "HandUp", "handUp", false);
		game.anchorLeft = Sprite(game.transform, "AnchorLeft", "tutorialLeft").gameObject;
		game.anchorRight = Sprite(game.transform, "AnchorRight", "tutorialRight").gameObject;

		EndPanel end = gm.endPanel = Add<EndPanel>("EndPanel", ui, false);
		// This list must exist before the Banner calls below, because each banner adds its tween
		// to it.
		end.tweens = new List<TweenPosition>();
		end.scoreLabel = Label(end.transform, "ScoreLabel");
		end.highscoreLabel = Label(end.transform, "HighscoreLabel");
		end.labelIconTweens = new List<TweenScale> { Tween<TweenScale>(end.scoreLabel.gameObject) };
		// The discard drops the prize banner's button object. The banner's label is still kept.
		end.bannerGift = Banner(end, "BannerGift", "GetGift", out end.giftLable, out end.giftButton);
		end.bannerPrize = Banner(end, "BannerPrize", "BtnPrize", out end.prizeLable, out _);
		end.bannerAds = Banner(end, "BannerAds", "BtnAds", out end.adsLabel, out end.adsButton);
		end.bannerRate = Banner(end, "BannerRate", "BtnRate", out end.rateLabel, out end.rateButton);
		end.panelLight = Obj("PanelLight", ui, false);
		end.coinUIFlyPrefab = "CoinUIFly";
		end.coinsEarned = 10;

		PrizePanel prize = gm.prizePanel = Add<PrizePanel>("PrizePanel", ui, false);
		prize.prizeLight = Obj("PrizeLight", prize.transform, false);
		prize.prizeBoxAncthor = Obj("PrizeBoxAnchor", prize.transform, false);
		prize.effect = Obj("Effect", prize.transform, false);
		PrizeBox box = prize.prizeBox = Add<PrizeBox>("PrizeBox", prize.transform);
		// When the box mesh's scale tween finishes, it calls "DestoryBox" on the box's object. The
		// gift mesh hangs under that tweened object.
		box.meshScale = Tween<TweenScale>(Obj("BoxMesh", box.transform), box.gameObject, "DestoryBox");
		box.meshGift = Add<MeshFilter>("Gift", box.meshScale.transform).gameObject;
		box.giftMeshs = new List<Mesh> { new Mesh { name = "giftRed" }, new Mesh { name = "giftBlue" } };
		box.prizeEffect = Add<ParticleSystem>("PrizeEffect", prize.transform, false);
		// Buttons are named after the handler they send. Player.Press refuses a handler whose
		// button is inactive under the shown panel, so hiding BtnPre blocks PrizeButton and
		// CloseButton.
		prize.BtnPre = Obj("BtnPre", prize.transform);
		Button(prize.BtnPre.transform, "PrizeButton");
		Button(prize.BtnPre.transform, "CloseButton");
		prize.BtnBehind = Obj("BtnBehind", prize.transform);
		Button(prize.BtnBehind.transform, "PlayButton");
		Button(prize.BtnBehind.transform, "ShareButton");
		prize.GiftGoldNumLabel = Label(prize.transform, "GiftGoldNum");
		prize.GiftGoldNumShadowLabel = Label(prize.transform, "GiftGoldNumShadow");
		prize.GiftGoldTweens = Tween<TweenScale>(prize.GiftGoldNumLabel.gameObject);
		prize.buttomTip = Label(prize.transform, "ButtomTip");
		prize.splash = Tween<TweenAlpha>(Obj("Splash", prize.transform, false));
		prize.characters = characters;
		prize.coinsEarned = 10;

		SettingPanel setting = gm.settingPanel = Add<SettingPanel>("SettingPanel", ui, false);
		setting.labelLanguage = Label(setting.transform, "LabelLanguage");
		setting.labelSound = Label(setting.transform, "LabelSound");
		setting.labelRestore = Label(setting.transform, "LabelRestore");
		setting.SoundOff = Sprite(setting.transform, "SoundOff", "soundOff").gameObject;
		setting.SoundOn = Sprite(setting.transform, "SoundOn", "soundOn").gameObject;

		gm.languagePanel = Add<LanguagePanel>("LanguagePanel", ui, false);
		// Each label is named and texted with the same string, one per entry.
		foreach (string name in new[] { "English", "繁體中文", "简体中文" })
			Label(gm.languagePanel.transform, name, name);

		EveryPlayPanel ep = gm.everyPlayPanel = Add<EveryPlayPanel>("EveryPlayPanel", ui, false);
		ep.buttonFaceCam = Button(ep.transform, "ButtonEPFace");
		ep.buttonRecordShare = Button(ep.transform, "ButtonEPShare");
		ep.recordLabel = Label(ep.transform, "RecordLabel");
		ep.VideoLabel = Label(ep.transform, "VideoLabel");
		ep.FaceCamLabel = Label(ep.transform, "FaceCamLabel");
		ep.ShareLabel = Label(ep.transform, "ShareLabel");
		ep.record = Sprite(ep.transform, "Record", "camStart");

		PausePanel pause = gm.pausePanel = Add<PausePanel>("PausePanel", ui, false);
		// Unlike Button, this keeps the UIButton component, not its GameObject.
		pause.unPauseButton = Add<UIButton>("UnPauseBtn", pause.transform);
		pause.unPauseLable = Label(pause.transform, "UnPauseLabel");

		CharacterPanel chars = gm.characterPanel = Add<CharacterPanel>("CharacterPanel", ui, false);
		chars.characters = characters;
		chars.characterAnchor = Obj("CharacterAnchor", chars.transform);
		chars.nameLabel = Label(chars.transform, "NameLabel");
		chars.unlockLabel = Label(chars.transform, "UnlockLabel");
	}

	static void BuildRoad(GameManager gm)
	{
		// Each item name becomes a pool name. The same names fill the lane's side-prefab lists
		// below.
		string[] city = { "Building", "Lamp" }, desert = { "Cactus", "Dune" }, tree = { "Pine", "Bush" };
		// Registers all six items as pooled RoadSideItem prefabs.
		foreach (string[] items in new[] { city, desert, tree })
			foreach (string item in items)
				Pool(item).AddComponent<RoadSideItem>();
		RoadSideLane lane = Engine.Prefab(new GameObject("RoadSideLane")).AddComponent<RoadSideLane>();
		lane.sideItemAnchor = Obj("SideItems", lane.transform);
		lane.laneMeshs = new List<GameObject> { Add<MeshRenderer>("LaneMesh", lane.transform).gameObject };
		lane.cityLaneMaterial = new Material { name = "cityLane" };
		lane.desertLaneMaterial = new Material { name = "desertLane" };
		lane.treeLaneMaterial = new Material { name = "treeLane" };
		lane.factoryLaneMaterial = new Material { name = "factoryLane" };
		// Chained assignment: left and right share one list instance per theme.
		lane.cityLeftSidePrefab = lane.cityRightSidePrefab = new List<string>(city);
		lane.desertLeftSidePrefab = lane.desertRightSidePrefab = new List<string>(desert);
		lane.treeLeftSidePrefab = lane.treeRightSidePrefab = new List<string>(tree);

		RoadManager roads = gm.roadManager = Add<RoadManager>("RoadManager");
		// All three roads share the same lane prefab on both sides.
		roads.roads = new Road[3];
		for (int i = 0; i < roads.roads.Length; i++)
		{
			Road road = roads.roads[i] = Add<Road>("Road" + i, roads.transform);
			road.leftLanePrefab = road.rightLanePrefab = lane;
		}
		Collider ground = Box(new GameObject("Ground"), "Ground", 1000000, 1, 40);
		ground.center = new Vector3(0, -1, 0);

		RoadCarManager cars = gm.roadCarManager = Add<RoadCarManager>("RoadCarManager");
		// TrafficCar registers the pool and returns its name, so these lists hold pool names.
		cars.cityRoadCars = new List<string> { TrafficCar("CityCar", 1), TrafficCar("CityBus", 5) };
		cars.desertRoadCars = new List<string> { TrafficCar("Jeep", 2), TrafficCar("Truck", 5) };
		cars.treeRoadCars = new List<string> { TrafficCar("Van", 2), TrafficCar("Tractor", 3) };
		cars.dropMonsterPrefab = new List<string> { "DropMonster" };
		cars.roadMonsterPrefab = new List<string> { "BigMonster", "RoadMonster" };
		cars.rockPrefab = "Rock";
		cars.coinPlane = "CoinPlane";
		cars.roadPlanes = new List<string> { "RoadPlane" };
		cars.bossMonstePrefab = new List<string>();
		// Boss strength is 10 + 5 × i: Boss1 gets 15 and Boss6 gets 40.
		for (int i = 1; i <= 6; i++)
			cars.bossMonstePrefab.Add(Boss("Boss" + i, 10 + 5 * i));
		cars.carGaps = 2;
		cars.spawnCarDelay = 2;
	}

	static void BuildPools(GameManager gm)
	{
		// A single prefab, not pooled. Coins, drop coins and every buff share it as their
		// eatCoinEffect.
		CoinPickup pickup = Engine.Prefab(new GameObject("CoinPickup")).AddComponent<CoinPickup>();
		GameObject rock = Pool("Rock");
		rock.AddComponent<RoadBlock>();
		rock.AddComponent<Animator>();
		Box(rock, "RoadBlock", 1.2f, 1, 0.8f);

		Coin coin = Pool("Coin").AddComponent<Coin>();
		coin.eatCoinEffect = pickup;
		coin.eatCoinSounds = Clip("coin");
		Add<CoinRotate>("Mesh", coin.transform);
		// Box returns the collider, so the AudioSource lands on the coin's own object.
		Box(coin.gameObject, "Coin", 0.8f, 1, 0.8f).gameObject.AddComponent<AudioSource>();

		DropCoin dropCoin = Pool("DropCoin").AddComponent<DropCoin>();
		dropCoin.downSpeed = 3;
		dropCoin.eatCoinEffect = pickup;
		dropCoin.eatCoinSounds = Clip("coin");
		Add<CoinRotate>("Mesh", dropCoin.transform);
		Box(dropCoin.gameObject, "Coin", 0.8f, 1, 0.8f).gameObject.AddComponent<AudioSource>();
		CoinPlane coinPlane = Pool("CoinPlane").AddComponent<CoinPlane>();
		// Refers to the DropCoin pool registered just above.
		coinPlane.dropCoin = "DropCoin";
		coinPlane.inSpeed = 25;
		coinPlane.outSpeed = 40;

		foreach (string buff in new[] { "StrongBuff", "SpeedBuff", "BulletBuff", "RocketBuff", "WingBuff" })
		{
			// Each buff is pooled under its own name, and buffName repeats that name.
			RoadBuff roadBuff = Pool(buff).AddComponent<RoadBuff>();
			roadBuff.buffName = buff;
			roadBuff.eatCoinEffect = pickup;
			Box(roadBuff.gameObject, "Buff", 1, 1, 0.8f);
		}
		// Bullet arguments are rocket flag, speed and hurt. "Bullet" is also the pool name the
		// player gun and the wing man fire.
		Bullet("Rocket", true, 40, 5);
		Bullet("Bullet", false, 30, 1);
		WingMan wingMan = Pool("WingMan").AddComponent<WingMan>();
		wingMan.mBullet = "Bullet";
		wingMan.initSpeed = 0.3f;
		// Fire point one unit forward and one down from the wing man.
		wingMan.firePos = new List<Transform> { FirePos(wingMan.gameObject, new Vector3(1, -1, 0)) };
		wingMan.gunSound = GunSound(wingMan.gameObject);

		DropMonster drop = Pool("DropMonster").AddComponent<DropMonster>();
		drop.gameObject.AddComponent<AudioSource>();
		drop.explosion = "LandEffect";
		drop.dieExplosion = "DieEffect";
		drop.idleSound = Clip("monsterIdle");
		// RandCube.SetUp reads the MeshRenderer added next and picks one of the six materials.
		// Random.Range's integer form excludes the upper bound, so the index is 0 to 5.
		RandCube cube = Add<RandCube>("Cube", drop.transform);
		cube.gameObject.AddComponent<MeshRenderer>();
		cube.materials = new List<Material>();
		for (int i = 0; i < 6; i++)
			cube.materials.Add(new Material { name = "cube" + i });
		Box(drop.gameObject, "DropMonster", 1, 1, 1);
		foreach (string name in new[] { "BigMonster", "RoadMonster" })
		{
			RoadMonster monster = Pool(name).AddComponent<RoadMonster>();
			// BigMonster moves at 6 and RoadMonster at 4.
			monster.mSpeed = name == "BigMonster" ? 6 : 4;
			monster.dieExplosion = "DieEffect";
			monster.useColor = true;
			monster.dieExpColor = new Color(0.2f, 0.8f, 0.2f);
			// The eat particles start inactive as a child of each monster.
			monster.eatPartice = Add<ParticleSystem>("EatParticle", monster.transform, false);
			Box(monster.gameObject, "RoadMonster", 1.5f, 1.5f, 1);
		}

		RoadPlane plane = Pool("RoadPlane").AddComponent<RoadPlane>();
		plane.gameObject.AddComponent<AudioSource>();
		plane.mSpeed = 6;
		plane.idleSound = Clip("plane");
		// The two guns sit at z +0.8 and -0.8, both tilted 20 degrees about z.
		plane.leftGun = PlaneGun(plane, "LeftGun", 0.8f);
		plane.rightGun = PlaneGun(plane, "RightGun", -0.8f);
		PlaneBullet planeBullet = Pool("PlaneBullet").AddComponent<PlaneBullet>();
		planeBullet.flySpeed = 12;
		planeBullet.onGroundExp = "LandEffect";
		Box(planeBullet.gameObject, "PlaneBullet", 0.4f, 0.4f, 0.4f);
		// Box returns the collider, so BossMonsterBullet is added to the BossBullet prefab itself.
		Box(Pool("BossBullet"), "BossBullet", 0.8f, 0.8f, 0.8f).gameObject.AddComponent<BossMonsterBullet>();

		foreach (string name in new[] { "LandEffect", "DieEffect", "HitEffect" })
		{
			Explosion explosion = Pool(name).AddComponent<Explosion>();
			explosion.mThis = explosion.gameObject.AddComponent<ParticleSystem>();
			// Of the three effects, only LandEffect gets isEmit false.
			explosion.isEmit = name != "LandEffect";
			explosion.lifeDelay = 1;
		}

		CoinUIFly fly = Pool("CoinUIFly").AddComponent<CoinUIFly>();
		// The flash prefab is not added to the pooled list.
		fly.coinFlash = Engine.Prefab(new GameObject("CoinFlash"));
		fly.coinParent = ui;
		fly.coinSound = Clip("coinUI");
		fly.coinMeshGO = Add<MeshFilter>("CoinMesh", fly.transform).gameObject;
		fly.coinMeshGO.AddComponent<MeshRenderer>();
		// Depends on BuildPanels having set gm.prizePanel.
		gm.prizePanel.coinUIFlyPrefab = fly.gameObject;
	}

	// The player's bike: a prefab that GameManager copies for each run.
	static GameManager.PlayerCharacter Car(string id, float speed, int weight, E_ThemeType theme)
	{
		// The bike is not pooled; it comes from Engine.Prefab alone.
		GameObject bike = Engine.Prefab(new GameObject("Bike" + id));
		CarController car = bike.AddComponent<CarController>();
		bike.AddComponent<PlayerInput>();
		bike.AddComponent<PlayerAction>();
		bike.AddComponent<Animator>();
		bike.AddComponent<AudioSource>();
		car.mSpeed = speed;
		car.mWeight = weight;
		car.themeType = theme;
		car.jumpGravity = 20;
		car.carBody = Obj("CarBody", bike.transform).transform;
		// The robot body starts hidden, offset (-5, 3, 0) from the bike. Its collider below also
		// starts inactive.
		car.robotBody = Obj("RobotBody", bike.transform, false).transform;
		car.robotBody.localPosition = new Vector3(-5, 3, 0);
		car.robotCollider = PlayerCollider(car, "RobotCollider", 2.4f, 2, false);
		car.dieSmokes = Obj("DieSmokes", bike.transform, false);
		car.speedEffect = Obj("SpeedEffect", bike.transform, false);
		car.hitOtherCarSound = Clip("hit");
		car.carDieSound = Clip("die");
		car.turnLeftSound = Clip("turnLeft");
		car.turnRightSound = Clip("turnRight");
		car.jumpSound = Clip("jump");
		car.playerGun = Add<PlayerGun>("Gun", bike.transform);
		car.playerGun.transform.localPosition = new Vector3(1, 0.3f, 0);
		car.playerGun.bulletPrefab = "Bullet";
		car.playerGun.gunSound = GunSound(car.playerGun.gameObject);
		PlayerCollider(car, "PlayerCollider", 1.6f, 1, true);
		// Only car "001" starts unlocked.
		return new GameManager.PlayerCharacter { id = id, unlocked = id == "001", carPrefabs = car };
	}

	/// <summary>
	/// A child box tagged "Player" whose MotorCollider points back at the owning car, so hits reach
	/// the CarController.
	/// </summary>
	static GameObject PlayerCollider(CarController car, string name, float length, float height, bool active)
	{
		GameObject go = Obj(name, car.transform, active);
		Box(go, "Player", length, height, 0.6f);
		go.AddComponent<MotorCollider>().car = car;
		return go;
	}

	// The showcase model of a car, for the prize and character panels.
	static Character Showcase(string id)
	{
		// Showcase models are prefabs, not pooled. CharacterPanel instantiates copies of them.
		Character character = Engine.Prefab(new GameObject("Character" + id)).AddComponent<Character>();
		character.id = id;
		CharacterMesh mesh = character.characterMesh = character.gameObject.AddComponent<CharacterMesh>();
		mesh.shaderBlack = Shader.Find("Unlit/Black");
		// A single Body renderer, given a material named after the car's id.
		mesh.characterMesh = new List<MeshRenderer> { Add<MeshRenderer>("Body", character.transform) };
		mesh.characterMesh[0].material = new Material { name = "car" + id };
		return character;
	}

	/// <summary>
	/// Adds two child boxes, each with a collider that links back to the car. The AI box is 4 long,
	/// longer than the 2.4 body. Returns the pool name so callers can put it straight into string
	/// lists.
	/// </summary>
	static string TrafficCar(string name, int weight)
	{
		RoadCar car = Pool(name).AddComponent<RoadCar>();
		car.gameObject.AddComponent<Animator>();
		car.gameObject.AddComponent<AudioSource>();
		car.mWeight = weight;
		car.carHorn = Clip("horn");
		Box(Obj("Body", car.transform), "RoadCar", 2.4f, 1.2f, 0.8f).gameObject.AddComponent<RoadCarCollider>().roadCar = car;
		Box(Obj("AI", car.transform), "RoadCarAI", 4, 1.2f, 0.8f).gameObject.AddComponent<RoadCarAICollider>().roadCar = car;
		return name;
	}

	/// <summary>
	/// A firing boss with one fire point 3 units up. Returns its pool name.
	/// </summary>
	static string Boss(string name, float blood)
	{
		BossMonster boss = Pool(name).AddComponent<BossMonster>();
		boss.mBlood = blood;
		boss.mIsFire = true;
		boss.mBullet = "BossBullet";
		boss.dieExplosion = "DieEffect";
		boss.useColor = true;
		boss.dieExpColor = new Color(1, 0.3f, 0.1f);
		boss.firePos = new List<Transform> { FirePos(boss.gameObject, new Vector3(0, 3, 0)) };
		Box(boss.gameObject, "BossMonster", 3, 3, 3);
		return name;
	}

	/// <summary>
	/// Pools a BuffBullet that bursts into the HitEffect pool on impact.
	/// </summary>
	static void Bullet(string name, bool rocket, float speed, int hurt)
	{
		BuffBullet bullet = Pool(name).AddComponent<BuffBullet>();
		bullet.isRocket = rocket;
		bullet.flySpeed = speed;
		bullet.mHurt = hurt;
		bullet.bongEffect = "HitEffect";
		Box(bullet.gameObject, "Bullet", 0.6f, 0.4f, 0.6f);
	}

	/// <summary>
	/// Places a plane gun at the given z beside the plane, tilted 20 degrees, firing from the
	/// PlaneBullet pool.
	/// </summary>
	static PlaneGun PlaneGun(RoadPlane plane, string name, float z)
	{
		PlaneGun gun = Add<PlaneGun>(name, plane.transform);
		gun.transform.localPosition = new Vector3(0, 0, z);
		gun.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 20));
		gun.bulletPrefab = "PlaneBullet";
		return gun;
	}

	/// <summary>
	/// Gives the object an AudioSource next to its GunSound, which holds a single "shot" clip.
	/// </summary>
	static GunSound GunSound(GameObject go)
	{
		go.AddComponent<AudioSource>();
		GunSound sound = go.AddComponent<GunSound>();
		sound.sounds = new List<AudioClip> { Clip("shot") };
		return sound;
	}

	/// <summary>
	/// An empty child of the owner, placed at the given local offset.
	/// </summary>
	static Transform FirePos(GameObject owner, Vector3 at)
	{
		Transform fire = Obj("FirePos", owner.transform).transform;
		fire.localPosition = at;
		return fire;
	}

	// A banner of the end panel; its button is named after the handler it sends.
	static GameObject Banner(EndPanel end, string name, string handler, out UILabel label, out GameObject button)
	{
		GameObject banner = Obj(name, end.transform);
		end.tweens.Add(Tween<TweenPosition>(banner));
		label = Label(banner.transform, name + "Label");
		button = Button(banner.transform, handler);
		return banner;
	}

	// A prefab that the pool copies; its name is the pool's name.
	static GameObject Pool(string name)
	{
		// Adds the prefab to the shared list, so it needs Build to have run.
		GameObject prefab = Engine.Prefab(new GameObject(name));
		pooled.Add(prefab);
		return prefab;
	}

	/// <summary>
	/// A null parent leaves the object at the root. Passing false creates it inactive.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Creates the object through Obj and returns only the added component.
	/// </summary>
	static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	// A trigger box standing on its object's position.
	static Collider Box(GameObject go, string tag, float x, float y, float z)
	{
		// The tag is set on the object itself, so callers can tag any object they box.
		go.tag = tag;
		Collider box = go.AddComponent<Collider>();
		box.size = new Vector3(x, y, z);
		// The center sits at half the height, so the box's bottom rests on the object's origin.
		// For example, height 1.5 gives center y 0.75.
		box.center = new Vector3(0, y / 2, 0);
		return box;
	}

	static T Tween<T>(GameObject go, GameObject receiver = null, string callWhenFinished = null) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		// Disabled, so the tween waits until a script enables it.
		tween.enabled = false;
		tween.eventReceiver = receiver;
		tween.callWhenFinished = callWhenFinished;
		return tween;
	}

	static UILabel Label(Transform parent, string name, string text = "")
	{
		// Defaults to empty text. Player.Show lists only labels whose text is not empty.
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	static UISprite Sprite(Transform parent, string name, string spriteName, bool active = true)
	{
		// The sprite starts active unless told otherwise.
		UISprite sprite = Add<UISprite>(name, parent, active);
		sprite.spriteName = spriteName;
		return sprite;
	}

	static GameObject Button(Transform parent, string name)
	{
		// Returns the button's GameObject, whose name is the handler that Player.Press sends.
		return Add<UIButton>(name, parent).gameObject;
	}

	static AudioClip Clip(string name)
	{
		// A named, empty clip.
		return new AudioClip { name = name };
	}
}
