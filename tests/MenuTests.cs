/*
 * These tests drive the menus on the start screen and the pause panel the way a player would. Each
 * one builds the scene with StartGame or StartRun from GameTest, waits 1.5 s for the start panel,
 * and then presses buttons by panel and name. They check the shown labels, the saved preferences
 * and the SDK calls that GameTest's Log records. One test covers choosing a car for the next run,
 * one covers sound and language settings, one covers the recorder, and one checks that a pause
 * stops the bike until its three-step countdown ends.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static Character Shown(GameManager gm)
	{
		// The car shown last: the one it replaces goes at the end of the frame.
		Transform anchor = gm.characterPanel.characterAnchor.transform;
		return anchor.GetChild(anchor.childCount - 1).GetComponent<Character>();
	}

	/// <summary>
	/// A car drawn with the black shader is one that is not unlocked: J14 finds "003", which the
	/// saved preferences unlock, not black, and a locked car black.
	/// </summary>
	static bool Black(Character character)
	{
		return character.characterMesh.characterMesh[0].material.shader == character.characterMesh.shaderBlack;
	}

	[Fact]
	public void J14_CarsAreBrowsedAndAnUnlockedOneIsChosenForTheNextRun()
	{
		// Only "003" is saved as unlocked, and "001" is unlocked by default, which gives the "2/4"
		// count below.
		PlayerPrefs.SetString("Characters", "003,True");
		GameManager gm = StartGame();
		Player.Wait(1.5f);
		Assert.Null(Player.Press("StartPanel", "BtnCharacter"));
		Assert.Equal("SCOOTER", gm.characterPanel.nameLabel.text);
		Assert.Equal("2/4", gm.characterPanel.unlockLabel.text);
		Assert.False(Black(Shown(gm)));
		Player.Press("CharacterPanel", "Hide");
		Assert.True(gm.startPanel.gameObject.activeSelf);
		Assert.True(gm.loadingPanel.titleTweens.gameObject.activeSelf);

		Player.Press("StartPanel", "BtnCharacter");
		Player.Press("CharacterPanel", "NextButton");
		Assert.Equal("DIRT BIKE", gm.characterPanel.nameLabel.text);
		Assert.True(Black(Shown(gm)));
		// Choose on a locked car leaves the panel open, so it has no effect; the next choose, on
		// the unlocked "003", closes it and saves "003".
		Player.Press("CharacterPanel", "ChooseButton");
		Assert.True(gm.characterPanel.gameObject.activeSelf);
		Player.Press("CharacterPanel", "NextButton");
		Assert.False(Black(Shown(gm)));
		Player.Press("CharacterPanel", "ChooseButton");
		Assert.False(gm.characterPanel.gameObject.activeSelf);
		Assert.Equal("003", PlayerPrefs.GetString("SelCarIndex"));

		Player.Wait(1.5f);
		Player.Tap();
		Assert.Equal(E_GameStage.GameRun, Config.gameStage);
		Assert.Equal("Bike003(Clone)", gm.m_PlayerController.name);
	}

	[Fact]
	public void J15_SoundIsSwitchedAndSavedAndALanguageChangesTheTexts()
	{
		GameManager gm = StartGame();
		Player.Wait(1.5f);
		Assert.Null(Player.Press("StartPanel", "BtnSetting"));
		Assert.Equal("SOUND", gm.settingPanel.labelSound.text);
		Player.Press("SettingPanel", "ButtonSound");
		// Sound off is saved as 1 and mutes the listener; a second press saves 0 and restores full
		// volume.
		Assert.Equal(1, PlayerPrefs.GetInt("SoundOff"));
		Assert.Equal(0, AudioListener.volume);
		Assert.True(gm.settingPanel.SoundOff.activeSelf);
		Player.Press("SettingPanel", "ButtonSound");
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOff"));
		Assert.Equal(1, AudioListener.volume);
		Player.Press("SettingPanel", "Restore");
		Player.Press("SettingPanel", "Mail");
		Assert.Contains("SDK ResortProduct(", Log.ToString());
		Assert.Contains("SDK sendHelpToEmail()", Log.ToString());

		Player.Press("SettingPanel", "ButtonLanguage");
		Player.Press("LanguagePanel", "Hide");
		Assert.True(gm.settingPanel.gameObject.activeSelf);
		Player.Press("SettingPanel", "ButtonLanguage");
		// Choosing a language reloads through the loading panel, so the test waits 1.5 s for the
		// start panel before reading the translated labels.
		Player.Press("LanguagePanel", "ButtonZH_TW");
		Assert.True(gm.loadingPanel.gameObject.activeSelf);
		Player.Wait(1.5f);
		Player.Press("StartPanel", "BtnSetting");
		Assert.Equal("聲音", gm.settingPanel.labelSound.text);
		Assert.Equal("語言", gm.settingPanel.labelLanguage.text);
		Player.Press("SettingPanel", "Hide");
		Assert.True(gm.startPanel.gameObject.activeSelf);
	}

	[Fact]
	public void J16_RecorderStartsStopsAndOffersSharing()
	{
		// These flags are static, so they are reset before the scene is built; otherwise an
		// earlier test could leave a recording in progress.
		EveryPlayPanel.hasRecord = EveryPlayPanel.isRecord = false;
		GameManager gm = StartGame();
		Player.Wait(1.5f);
		Assert.Null(Player.Press("StartPanel", "BtnEveryPlay"));
		EveryPlayPanel panel = gm.everyPlayPanel;
		Assert.Equal("RECORD", panel.recordLabel.text);
		Assert.True(panel.buttonFaceCam.activeSelf);
		Assert.False(panel.buttonRecordShare.activeSelf);

		Player.Press("EveryPlayPanel", "ButtonEPRecordStartStop");
		Assert.Equal("camPause", panel.record.spriteName);
		Assert.True(SDKManager.Instance.EP_IsRecording());
		Player.Press("EveryPlayPanel", "ButtonEPRecordStartStop");
		Assert.Equal("camStart", panel.record.spriteName);
		Assert.True(panel.buttonRecordShare.activeSelf);
		Assert.Contains("SDK EP_StopRecord()", Log.ToString());
		// The sharing offer must be the last SDK call after recording stops.
		Assert.EndsWith("SDK EP_ShowSharingModal()", Log.ToString().Trim());

		// The first face-camera press only asks for permission. The second press starts the
		// session and the third stops it.
		Player.Press("EveryPlayPanel", "ButtonEPFace");
		Assert.Contains("SDK EP_FaceCamRequestRecordingPermission()", Log.ToString());
		Player.Press("EveryPlayPanel", "ButtonEPFace");
		Assert.True(SDKManager.Instance.EP_FaceCamIsSessionRunning());
		Player.Press("EveryPlayPanel", "ButtonEPFace");
		Assert.False(SDKManager.Instance.EP_FaceCamIsSessionRunning());
		Player.Press("EveryPlayPanel", "ButtonEPEverplayFeed");
		Assert.Contains("SDK EP_ShowMainPage()", Log.ToString());
		Player.Press("EveryPlayPanel", "Hide");
		Assert.True(gm.startPanel.gameObject.activeSelf);
	}

	[Fact]
	public void J17_PauseStopsTimeAndTheCountdownStartsItAgain()
	{
		GameManager gm = StartRun();
		Transform bike = gm.m_PlayerController.transform;
		Player.Pause();
		Assert.True(gm.pausePanel.gameObject.activeSelf);
		float x = bike.position.x;
		Player.Wait(1);
		Assert.Equal(x, bike.position.x);

		Assert.Null(Player.Press("PausePanel", "UnPauseBtn"));
		Assert.Equal("3", gm.pausePanel.unPauseLable.text);
		// The extra 0.05 s gives a margin past the first full second before the label is expected
		// to read "2".
		Player.Wait(1.05f);
		Assert.Equal("2", gm.pausePanel.unPauseLable.text);
		Player.Wait(1);
		Assert.Equal("1", gm.pausePanel.unPauseLable.text);
		// The bike stays where it was paused until the countdown ends; after that, time scale is
		// back to 1 and a short wait moves it forward.
		Assert.Equal(x, bike.position.x);
		Player.Wait(1);
		Assert.False(gm.pausePanel.gameObject.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Player.Wait(0.1f);
		Assert.True(bike.position.x > x);
	}
}
