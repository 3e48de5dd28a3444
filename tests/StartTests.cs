/*
 * Covers start-up and basic riding. J1 seeds PlayerPrefs and checks that saved coins, high score,
 * car, characters, sound and language reach the game after loading. The others start the game or a
 * run, then check the start button, distance scoring, road and scenery layout, lane changes and
 * jumps.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void J1_StartShowsLoadingThenStartPanelWithSavedProgress()
	{
		PlayerPrefs.SetInt("CoinNum", 120);
		PlayerPrefs.SetInt("HighScore", 300);
		// Car "002" is expected to select the Desert theme.
		PlayerPrefs.SetString("SelCarIndex", "002");
		// Two entries are marked True, so two characters count as unlocked.
		PlayerPrefs.SetString("Characters", "001,True;002,True;003,False;004,False");
		// SoundOff 1 should mute the game, giving a listener volume of 0.
		PlayerPrefs.SetInt("SoundOff", 1);
		PlayerPrefs.SetString("Language", "ZH_CN");
		GameManager gm = StartGame();

		Assert.True(gm.loadingPanel.gameObject.activeSelf);
		Assert.False(gm.startPanel.gameObject.activeSelf);
		Player.Wait(1.5f);
		Assert.Equal(E_GameStage.GameReady, Config.gameStage);
		Assert.True(gm.startPanel.gameObject.activeSelf);
		Assert.Equal("120", gm.coinLabel.text);
		Assert.Equal(300, Config.HightScore);
		Assert.Equal(E_ThemeType.Desert, gm.m_PlayerController.themeType);
		Assert.Equal(2, gm.GetUnlockCharacterNum());
		Assert.Equal(0, AudioListener.volume);
		// The saved ZH_CN language must be the one used for text lookups.
		Assert.Equal("免费礼物！", Language.Get("END_PANEL_GIFWIN"));
		Assert.Equal(60, Application.targetFrameRate);
	}

	[Fact]
	public void J2_StartButtonStartsTheRun()
	{
		GameManager gm = StartGame();
		Player.Wait(1.5f);
		// The start panel only answers after the 1.5 s loading wait.
		Assert.Null(Player.Press("StartPanel", "ButtonStart"));
		Player.Wait(2.5f);

		Assert.Equal(E_GameStage.GameRun, Config.gameStage);
		Assert.False(gm.startPanel.gameObject.activeSelf);
		Assert.False(gm.loadingPanel.gameObject.activeSelf);
		Assert.True(gm.gamePanel.gameObject.activeSelf);
		Assert.True(gm.gamePanel.anchorLeft.activeSelf);
		Assert.True(gm.bgMusic.GetComponent<AudioSource>().isPlaying);
		Assert.Contains(Engine.Objects, go => go.activeInHierarchy && go.GetComponent<RoadCar>() != null);
	}

	[Fact]
	public void J3_RideMovesOnCountsDistanceAndLaysTheThemesRoad()
	{
		PlayerPrefs.SetInt("HighScore", 200);
		PlayerPrefs.SetString("SelCarIndex", "003");
		GameManager gm = StartRun();
		Player.Wait(2);

		float x = gm.m_PlayerController.transform.position.x;
		Assert.InRange(x, 15, 25);
		// The score label shows the bike's whole x plus 12. For example, x 20.4 shows "32".
		Assert.Equal(((int)x + 12).ToString(), gm.gamePanel.scoreLabel.text);
		Assert.Equal(3 * 29, gm.roadManager.roads[0].transform.position.x);
		int scenery = 0;
		foreach (GameObject go in Engine.Objects)
			if (go.activeInHierarchy && go.GetComponent<RoadSideItem>() != null)
			{
				Assert.Matches("^(Pine|Bush)", go.name);
				scenery++;
			}
		// Exactly six scenery items are active, all pines or bushes.
		Assert.Equal(6, scenery);
		// 188 is where x + 12 reaches the saved high score of 200, so a high-score marker is
		// expected there.
		Assert.Contains(Engine.Objects, go => go.GetComponent<TxtHighObj>() != null && go.transform.position.x == 188 && go.activeInHierarchy);
	}

	[Fact]
	public void J4_SwipesAndTurnButtonsChangeLaneAndJump()
	{
		GameManager gm = StartRun();
		CarController bike = gm.m_PlayerController;
		Player.Swipe("left");
		Assert.Equal(E_RoadIndex.Left1, Config.currentRoadIndex);
		Assert.Equal("turnleft", bike.GetComponent<Animator>().lastTrigger);
		Assert.Equal(bike.turnLeftSound, bike.GetComponent<AudioSource>().lastPlayed);
		Player.Swipe("left");
		// Left1 is the left edge, so a second left swipe leaves the lane unchanged.
		Assert.Equal(E_RoadIndex.Left1, Config.currentRoadIndex);
		for (int i = 0; i < 4; i++)
			Player.Swipe("right");
		// Four right swipes from Left1 stop at Right2.
		Assert.Equal(E_RoadIndex.Right2, Config.currentRoadIndex);
		// Pressing the left turn button moves one lane back, to Right1, and starts sideways speed.
		// Releasing the button zeroes that speed.
		Assert.Null(Player.Press("GamePanel", "TurnLeftDown"));
		Assert.Equal(E_RoadIndex.Right1, Config.currentRoadIndex);
		Assert.True(bike.leftRightSpeed > 0);
		Player.Press("GamePanel", "TurnLeftUp");
		Assert.Equal(0, bike.leftRightSpeed);

		Player.Swipe("up");
		Player.Wait(0.2f);
		Assert.True(bike.transform.position.y > 0.5f);
		Player.Wait(1);
		Assert.True(bike.isGround);
		Assert.Equal(0, bike.transform.position.y);
		// After the jump, the bike is back on the ground in Right1, near z -0.72.
		Assert.InRange(bike.transform.position.z, -0.9f, -0.7f);
	}
}
