using System;
using System.IO;
using UnityEngine;
using Xunit;

public class EndTests : GameTest
{
	/// <summary>
	/// Arranges a crash with the saved best at 10, then presses New Game while road hazards,
	/// pickups and the boss flag are still live, to check that the restart clears them.
	/// </summary>
	[Fact]
	public void J10_CrashShowsTheEndPanelAndNewGameRestartsOnAClearRoad()
	{
		// The assertions below expect the saved best to be replaced by this run's score, so the
		// crash run's score must reach at least 10.
		PlayerPrefs.SetInt("HighScore", 10);
		Config.GamePlayFPS = 2;
		GameManager gm = CrashRun();
		CarController bike = gm.m_PlayerController;

		Assert.Equal(E_GameStage.GameFail, Config.gameStage);
		Assert.Equal(gm.scoreNum.ToString(), gm.endPanel.scoreLabel.text);
		Assert.Equal("BEST " + gm.scoreNum, gm.endPanel.highscoreLabel.text);
		Assert.Equal(gm.scoreNum, PlayerPrefs.GetInt("HighScore"));
		Assert.True(gm.endPanel.bannerGift.activeSelf);
		Assert.False(gm.endPanel.bannerPrize.activeSelf);
		Assert.Contains("SDK ShowInterstitial()", Log.ToString());

		// Each pool gets one object 20 units ahead of the stopped bike, so every kind of road
		// object is active when New Game is pressed.
		float x = bike.transform.position.x;
		foreach (string pool in new[] { "CityCar", "RoadMonster", "RoadPlane", "Boss2", "CoinPlane", "Coin", "RocketBuff" })
			Spawn(pool, x + 20, 0, 0);
		gm.roadCarManager.hasBoss = true;
		Assert.Null(Player.Press("EndPanel", "NewGame"));
		Player.Wait(2);

		Assert.Equal(E_GameStage.GameReady, Config.gameStage);
		Assert.False(gm.endPanel.gameObject.activeSelf);
		// The bike at -12 and the camera at -18 are the start positions that a fresh ready stage
		// is expected to restore.
		Assert.Equal(-12, gm.m_PlayerController.transform.position.x);
		Assert.Equal(-18, gm.sceneCamera.transform.position.x);
		Assert.False(gm.roadCarManager.hasBoss);
		// Each object in the engine is checked, and the object's name is the failure message, so a
		// leftover enemy or pickup is named in the report.
		foreach (GameObject go in Engine.Objects)
			Assert.False(go.activeInHierarchy && (go.GetComponent<RoadCar>() != null || go.GetComponent<RoadBlock>() != null
				|| go.GetComponent<RoadMonster>() != null || go.GetComponent<RoadPlane>() != null || go.GetComponent<BossMonster>() != null
				|| go.GetComponent<CoinPlane>() != null || go.GetComponent<Coin>() != null || go.GetComponent<RoadBuff>() != null), go.name);
	}

	[Theory]
	[InlineData(0, 500, 500)]
	[InlineData(3, 100, 199)]
	public void J11_FreeGiftPaysAndStartsTheWait(int prizeStage, int least, int most)
	{
		PlayerPrefs.SetInt("PrizeStage", prizeStage);
		GameManager gm = CrashRun();
		Assert.True(gm.endPanel.giftButton.activeSelf);
		Assert.Null(Player.Press("EndPanel", "GetGift"));

		Assert.InRange(Config.coinNum, least, most);
		Assert.Equal(Config.coinNum.ToString(), gm.coinLabel.text);
		Assert.Equal(Config.coinNum, PlayerPrefs.GetInt("CoinNum"));
		Assert.Equal(prizeStage + 1, PlayerPrefs.GetInt("PrizeStage"));
		Assert.Equal(10, Player.Out("CoinUIFly"));
		Assert.Equal(UISound.instance.coinUISound, UISound.instance.GetComponent<AudioSource>().lastPlayed);
		// The three-minute wait matches the first entry of the minutes table in RuleTests, because
		// claiming the gift counts as one spin.
		Assert.Equal("FREE GIFT IN TIME 3 M", gm.endPanel.giftLable.text);
		Assert.False(gm.endPanel.giftButton.activeSelf);
		// While the wait runs, the gift button is hidden and a press pays nothing.
		int coins = Config.coinNum;
		Assert.Equal("GetGift", Player.Press("EndPanel", "GetGift"));
		Assert.Equal(coins, Config.coinNum);
		Player.Wait(3);
		Assert.Equal(0, Player.Out("CoinUIFly"));
	}

	[Fact]
	public void J12_PrizeBoxTakes500CoinsAndUnlocksACarToPlay()
	{
		// 600 coins makes the prize banner show, and the box's price of 500 leaves the 100
		// asserted below.
		PlayerPrefs.SetInt("CoinNum", 600);
		GameManager gm = CrashRun();
		Assert.True(gm.endPanel.bannerPrize.activeSelf);
		Assert.Null(Player.Press("EndPanel", "BtnPrize"));
		Assert.Null(Player.Press("PrizePanel", "PrizeButton"));
		Assert.Equal(100, Config.coinNum);
		Player.Wait(1);

		Character won = gm.prizePanel.prizeBoxAncthor.transform.GetChild(0).GetComponent<Character>();
		// "001" is unlocked by default, as RuleTests shows, so the prize has to be a different
		// car.
		Assert.NotEqual("001", won.id);
		Assert.Equal("NEW CAR: " + Language.Get(won.id), gm.prizePanel.buttomTip.text);
		Assert.True(gm.IsUnLockById(won.id));
		Assert.Contains(won.id + ",True", PlayerPrefs.GetString("Characters"));
		Assert.False(gm.prizePanel.prizeBox.gameObject.activeSelf);
		Assert.Null(Player.Press("PrizePanel", "PlayButton"));
		Player.Wait(1.5f);
		Assert.Equal(E_GameStage.GameReady, Config.gameStage);
		// The "(Clone)" suffix comes from Instantiate, so the player's bike was copied from the
		// won car's prefab.
		Assert.Equal("Bike" + won.id + "(Clone)", gm.m_PlayerController.name);
	}

	[Fact]
	public void J13_VideoPaysRateIsSavedRankOpensAndShareSendsAPng()
	{
		// The first gift was claimed a moment ago: the ads banner comes, and the rate banner may
		// take the gift banner's place while the wait runs.
		PlayerPrefs.SetInt("HasShowGift", 1);
		PlayerPrefs.SetString("LastFreeSpinDate", DateTime.UtcNow.ToFileTimeUtc().ToString());
		PlayerPrefs.SetString("TotalSpinsCount", "2");
		// Draws under which the gift banner stays hidden on this end panel.
		UnityEngine.Random.InitState(2);
		GameManager gm = CrashRun();
		Assert.True(gm.endPanel.bannerAds.activeSelf);
		Assert.True(gm.endPanel.bannerRate.activeSelf);
		Assert.Null(Player.Press("EndPanel", "BtnAds"));
		// The ads reward of 50 is the whole balance, because preferences start empty.
		Assert.Equal(50, Config.coinNum);
		Assert.Equal("YOU GOT 50 COINS", gm.endPanel.adsLabel.text);
		Assert.False(gm.endPanel.adsButton.activeSelf);

		Assert.Null(Player.Press("EndPanel", "BtnRate"));
		Assert.Equal(1, PlayerPrefs.GetInt("appraise"));
		Assert.False(gm.endPanel.rateButton.activeSelf);
		Player.Press("EndPanel", "BtnRank");
		Assert.Contains("SDK ShowLeaderboards()", Log.ToString());

		Player.Press("EndPanel", "BtnShare");
		string log = Log.ToString();
		string share = "SDK DF_ShareWithPic(I rode " + gm.scoreNum + " on the endless road! My best is " + Config.HightScore + ".";
		Assert.Contains(share, log);
		// Only the text from the last share call onward is parsed, so an earlier share in the log
		// cannot be read by mistake.
		string line = log.Substring(log.LastIndexOf(share));
		// The picture path is the last argument, so it is taken from after the final ", " up to
		// the closing bracket. Commas inside the message text therefore do not matter. For
		// "...best is 7., <dir>/a.png)" this gives "<dir>/a.png".
		string path = line.Substring(line.LastIndexOf(", ") + 2).Split(')')[0];
		Assert.StartsWith(Application.persistentDataPath, path);
		// The first four bytes of the saved file must match the PNG signature.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(path)[..4]);
	}
}
