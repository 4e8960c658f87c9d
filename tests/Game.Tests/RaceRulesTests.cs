/*
 * Tests the rule classes directly instead of through a scripted run: Shift_Checker's grade numbers
 * and perfect launch flag, SPEED's output across revs and gear ratios, and GameInfo's reading and
 * writing of the '#' and ',' separated preference strings. Parallel runs are turned off for the
 * whole assembly because every test shares the static engine, the preferences and the game
 * singletons. The constructor resets the engine before each test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The rules the race rests on: Shift_Checker's grades, SPEED, and GameInfo's saved strings.
public class RaceRulesTests
{
	public RaceRulesTests() { Engine.Reset(); }

	[Fact]
	public void ShiftCheckerGradesRevsAndOnlyAPerfectLaunchAtThePeakIsOne()
	{
		var checker = new Shift_Checker(8000);
		checker.change_rates(-3, 1, 3, -1);
		// zone 9000, length 1000: perfect 8500..9500, good below it, early further below, late above
		Assert.Equal(13, checker.Checker(8500, 9000, 10, 1000));
		Assert.Equal(11, checker.Checker(8000, 9000, 10, 1000));
		Assert.Equal(7, checker.Checker(6000, 9000, 10, 1000));
		Assert.Equal(9, checker.Checker(9500, 9000, 10, 1000));
		Assert.False(checker.perfect_launch);
		// the launch's zone is the peak
		checker.Checker(7000, 8000, 10, 1000);
		Assert.False(checker.perfect_launch);
		checker.Checker(8100, 8000, 10, 1000);
		Assert.True(checker.perfect_launch);
	}

	[Fact]
	public void SpeedRisesWithTheRevsAndHoldsAcrossAShift()
	{
		var speed = new SPEED();
		// The first call starts from rest, and its result is not checked.
		speed.speed_calculation(0, 60, 2.5f, 3f, 9000, 11000, 10, 1);
		float slow = speed.speed_calculation(3000, 60, 2.5f, 3f, 9000, 11000, 10, 1);
		float fast = speed.speed_calculation(9000, 60, 2.5f, 3f, 9000, 11000, 10, 1);
		Assert.True(fast > slow && slow > 0);
		// RPM_Drop brings the revs down by the ratio of the gears: 9000 * 1.8 / 2.5
		float held = speed.speed_calculation(9000, 60, 1.8f, 3f, 9000, 11000, 10, 1);
		float dropped = speed.speed_calculation(9000 * 1.8f / 2.5f, 60, 1.8f, 3f, 9000, 11000, 10, 1);
		Assert.Equal(fast, held, 2);
		Assert.Equal(fast, dropped, 1);
		Assert.True(speed.speed_calculation(7000, 60, 1.8f, 3f, 9000, 11000, 10, 1) > fast);
	}

	[Fact]
	public void SavedStatsAndUpgradesSurviveAWriteAndARead()
	{
		new GameObject("info").AddComponent<GameInfo>();
		PlayerPrefs.SetString("overview", "tSpeed#0,tBikes#1,tCash#300");
		PlayerPrefs.SetString("bike1Stats", "tLevel#1,tSpeed#0");
		PlayerPrefs.SetString("bike1Upg", "engine#0#1,turbo#2#3");
		// on a device with decimal commas, as anywhere: the stats keep their decimal point
		Play.WithCommas(() =>
		{
			GameInfo.readOverviewStats();
			GameInfo.readCurrBikeStats("bike1");
			GameInfo.readAvailUpgrade("bike1");
			GameInfo.overviewStats["tSpeed"] = 151.5f;
			GameInfo.currBikeStats["tSpeed"] = 151.5f;
			GameInfo.currUpgEquip["engine"] = 1;
			GameInfo.currUpgAvail["engine"] = 2;
			GameInfo.writeOverviewStats();
			GameInfo.writeCurrBikeStats("bike1");
			GameInfo.writeAvailUpgrade("bike1");
			GameInfo.overviewStats.Clear();
			GameInfo.readOverviewStats();
			GameInfo.readCurrBikeStats("bike1");
			GameInfo.readAvailUpgrade("bike1");
			return 0;
		});
		// The values are written back in the order they were read, so only tSpeed changes.
		// Upgrades keep equipped#available pairs, which turns engine into 1#2.
		Assert.Equal("tSpeed#151.5,tBikes#1,tCash#300", PlayerPrefs.GetString("overview"));
		Assert.Equal(new Dictionary<string, float> { { "tSpeed", 151.5f }, { "tBikes", 1 }, { "tCash", 300 } }, GameInfo.overviewStats);
		Assert.Equal(151.5f, GameInfo.currBikeStats["tSpeed"]);
		Assert.Equal("engine#1#2,turbo#2#3", PlayerPrefs.GetString("bike1Upg"));
		Assert.Equal(2, GameInfo.currUpgAvail["engine"]);
	}
}
