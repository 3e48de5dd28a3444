/*
 * These tests check game rules directly, without driving them through button presses. They cover
 * how long the wait to the next free spin is, how saved car unlocks are merged with the defaults,
 * which banners the end panel picks, and how the bike's power-up states block each other. Spin
 * tests restart the scene with StartWithSpins so that saved preferences can be set before the game
 * loads them. The banner test uses the fixed random seed from GameTest, so over a dozen shows
 * every banner choice comes up.
 */
using System;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	/// <summary>
	/// Clears the engine and the preferences again because one test restarts the game several
	/// times, and every restart needs its own saved spin state. A null lastSpin leaves the date
	/// unset.
	/// </summary>
	static GameManager StartWithSpins(string lastSpin, string spins)
	{
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		if (lastSpin != null)
			PlayerPrefs.SetString("LastFreeSpinDate", lastSpin);
		PlayerPrefs.SetString("TotalSpinsCount", spins);
		return StartGame();
	}

	[Fact]
	public void TimeToNextSpinGrowsWithTheSpinsAndCatchesAClockSetBack()
	{
		// The last spin is stamped an hour in the future, as if the clock had been set back. The
		// wait is still a full 3 minutes, and the saved date is pulled back to no later than now.
		GameManager gm = StartWithSpins(DateTime.UtcNow.AddHours(1).ToFileTimeUtc().ToString(), "1");
		Assert.InRange(gm.GetTimeToNextSpin().TotalMinutes, 2.9, 3);
		Assert.True(long.Parse(PlayerPrefs.GetString("LastFreeSpinDate")) <= DateTime.UtcNow.ToFileTimeUtc());
		// Waits in minutes for spin counts 1 to 7. The count of 7 still gives 360, so the wait
		// stops growing at 6 spins.
		int[] minutes = { 3, 6, 30, 60, 180, 360, 360 };
		for (int spins = 1; spins <= minutes.Length; spins++)
		{
			PlayerPrefs.SetString("TotalSpinsCount", spins.ToString());
			Assert.InRange(gm.GetTimeToNextSpin().TotalMinutes, minutes[spins - 1] - 0.1, minutes[spins - 1]);
		}

		gm = StartWithSpins(DateTime.UtcNow.AddMinutes(-10).ToFileTimeUtc().ToString(), "3");
		// With 3 spins the wait is 30 minutes, and 10 have passed, which leaves 20.
		Assert.InRange(gm.GetTimeToNextSpin().TotalMinutes, 19.9, 20);

		// A date that cannot be read gives exactly 359 minutes and raises the count from 2 to 3.
		gm = StartWithSpins("yesterday", "2");
		Assert.Equal(359, gm.GetTimeToNextSpin().TotalMinutes);
		Assert.Equal("3", PlayerPrefs.GetString("TotalSpinsCount"));

		// With no saved date and one spin, a spin is free now; at two spins the wait is 359 and a
		// date has been saved.
		gm = StartWithSpins(null, "1");
		Assert.Equal(0, gm.GetTimeToNextSpin().TotalMinutes);
		PlayerPrefs.SetString("TotalSpinsCount", "2");
		Assert.Equal(359, gm.GetTimeToNextSpin().TotalMinutes);
		Assert.NotEqual(string.Empty, PlayerPrefs.GetString("LastFreeSpinDate"));
	}

	[Fact]
	public void LoadDataMergesSavedCharactersOverTheDefaults()
	{
		// The saved entries override the defaults: "002" becomes unlocked and "003" stays locked.
		// "001" keeps its default unlock, and the missing "004" is added as locked, so all four
		// entries are written back.
		PlayerPrefs.SetString("Characters", "002,True;003,False");
		GameManager gm = StartGame();

		Assert.True(gm.IsUnLockById("001"));
		Assert.True(gm.IsUnLockById("002"));
		Assert.False(gm.IsUnLockById("003"));
		Assert.False(gm.IsUnLockById("004"));
		Assert.Equal(2, gm.GetUnlockCharacterNum());
		string saved = PlayerPrefs.GetString("Characters");
		foreach (string entry in new[] { "001,True", "002,True", "003,False", "004,False" })
			Assert.Contains(entry, saved);
	}

	[Fact]
	public void EndPanelChoosesItsBanners()
	{
		GameManager gm = StartGame();
		EndPanel end = gm.endPanel;
		end.Show(false);
		Assert.True(end.bannerGift.activeSelf);
		Assert.True(end.giftButton.activeSelf);
		Assert.Equal("FREE GIFT!", end.giftLable.text);
		Assert.False(end.bannerRate.activeSelf);
		Assert.False(end.bannerPrize.activeSelf);
		Assert.False(end.bannerAds.activeSelf);

		// Once the first gift has been claimed and a wait is running, the gift and rate banners
		// share one slot, and the ads and prize banners share another; 500 coins makes the prize
		// possible.
		gm.SetLastFreeSpinDateAsNow();
		PlayerPrefs.SetInt("HasShowGift", 1);
		Config.coinNum = 500;
		bool[] seen = new bool[4];
		for (int i = 0; i < 12; i++)
		{
			end.Show(false);
			Assert.False(end.giftButton.activeSelf);
			Assert.StartsWith("FREE GIFT IN TIME", end.giftLable.text);
			Assert.NotEqual(end.bannerGift.activeSelf, end.bannerRate.activeSelf);
			Assert.NotEqual(end.bannerAds.activeSelf, end.bannerPrize.activeSelf);
			// Marks which banner filled each slot, and after the twelve seeded draws all four must
			// have shown.
			seen[end.bannerGift.activeSelf ? 0 : 1] = true;
			seen[end.bannerAds.activeSelf ? 2 : 3] = true;
		}
		Assert.All(seen, Assert.True);

		// Once a rating has been saved, the rate banner never shows.
		PlayerPrefs.SetInt("appraise", 1);
		for (int i = 0; i < 5; i++)
		{
			end.Show(false);
			Assert.False(end.bannerRate.activeSelf);
		}
	}

	[Fact]
	public void StrongAndSpeedUpExcludeEachOtherAndNeitherFollowsDeath()
	{
		CarController bike = StartRun().m_PlayerController;
		// The first power-up wins: strong blocks speed-up, and speed 15 stays. In the next run
		// speed-up blocks strong, with speed 30 and the speed effect on.
		bike.CarStrong();
		bike.CarSpeedUp();
		Assert.Equal(E_CarState.Strong, bike.carState);
		Assert.Equal(15, bike.mSpeed);

		Engine.Clear();
		bike = StartRun().m_PlayerController;
		bike.CarSpeedUp();
		bike.CarStrong();
		Assert.Equal(E_CarState.SpeedUp, bike.carState);
		Assert.Equal(30, bike.mSpeed);
		Assert.True(bike.speedEffect.activeSelf);

		// After death, neither power-up changes the state.
		bike.CarDie();
		bike.CarStrong();
		bike.CarSpeedUp();
		Assert.Equal(E_CarState.Die, bike.carState);
	}
}
