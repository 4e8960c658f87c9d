/*
 * Drives the game's menus through command scripts given to Play.Run and checks the text transcript
 * it returns, along with the PlayerPrefs left behind. A run can start from saved values made with
 * Play.Saved, reaches the menus with Play.ToMenus and then taps, presses, drags, waits or switches
 * connectivity. After cuts the transcript down to what follows a command, or a later repeat of it
 * when a count is given, so each assertion sees only that step's effect. The tests cover the home
 * page, showroom, upgrades, popups, stats, options, store and credits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The garage pages of the menus, played from the start command.
public class GarageTests
{
	/// <summary>
	/// Shared setup that stores 20000 as playerMoney; the money sums below start from it, for
	/// example 20000 - 1500 for bike2 = 18500.
	/// </summary>
	static readonly System.Action Rich = Play.Saved("playerMoney", "20000");

	[Fact]
	public void HomeLightsRiderThenBikeAndItsShortcutsOpenPages()
	{
		// Eight half-second waits let the home rider and then the bike light up before any page
		// button is tapped; going offline makes the leaderboard button show the connectivity
		// popup, which okButton closes before going back online.
		string shown = Play.Run(Play.ToMenus.Then(Enumerable.Repeat("wait 0.5", 8).ToArray())
			.Then("offline", "tap leaderHomeButton", "tap okButton", "online", "tap statsHomeButton", "tap HomeButton", "tap quickRaceButton"));
		int rider = shown.IndexOf("johny(Clone)/light: \"lit\""), bike = shown.IndexOf("bike1BH(Clone)/bikeLight: \"lit\"");
		// The rider's light must come on first and the bike's after it, and the rider's light must
		// be hidden again before the bike's comes on.
		Assert.True(rider > 0 && bike > rider && shown.IndexOf("johny(Clone)/light: (hidden)") < bike);
		Assert.Contains("popUP/popUpBox/txt: \"No internet Connectivity!\"", shown.After("tap leaderHomeButton"));
		Assert.Contains("overviewStats/tBikes/value: \"1 bikes\"", shown.After("tap statsHomeButton"));
		Assert.Matches("pref: goTo=GAMEPLAY[\\s\\S]*scene: loading", shown.After("tap quickRaceButton"));

		// With currBike saved as empty there is no bike to race, so quick race must neither store
		// goTo=GAMEPLAY nor leave the interface scene.
		shown = Play.Run(Play.Saved("currBike", ""), Play.ToMenus.Then("tap quickRaceButton"));
		Assert.DoesNotContain("goTo=GAMEPLAY", shown);
		Assert.Equal("interface", Engine.CurrentScene);
	}

	[Fact]
	public void TheHomeRiderAndBikeLightWhilePressedAndOpenTheirPages()
	{
		string shown = Play.Run(Play.ToMenus.Then("press johny(Clone)", "release", "tap HomeButton", "press bike1BH(Clone)", "release"));
		Assert.Contains("johny(Clone)/light: \"lit\"", shown.After("press johny(Clone)"));
		Assert.Contains("bButtonJCustom/Race: \"BUY\"", shown.After("release"));
		Assert.Contains("bike1BH(Clone)/bikeLight: \"lit\"", shown.After("press bike1BH(Clone)"));
		// The second release is the one after the bike press, so the bike's page is checked there
		// and not the rider's.
		Assert.Contains("bike1Image/txt: \"BIKE1\"", shown.After("release", 2));
	}

	[Fact]
	public void TheShowroomStripShowsEachBikeAndRefusesWhatCannotBeDone()
	{
		// Without Rich the saved money stays 0, so bike3 at $3000 cannot be bought and the only
		// owned bike cannot be sold; dragging the strip 170 to the left moves it on to bike4.
		string shown = Play.Run(Play.ToMenus.Then("tap BikesButton", "tap sButtonBike", "tap okButton", "tap bike3", "drag bike3 -170 0", "tap bButtonBike"));
		Assert.Contains("YOU CANNOT SELL YOUR ONLY BIKE!", shown.After("tap sButtonBike"));
		Assert.Contains("bike3Image/txt: \"BIKE3\"", shown.After("tap bike3"));
		Assert.Contains("bButtonBike/Price: \"$3000\"", shown.After("tap bike3"));
		Assert.Contains("bike4Image/txt: \"BIKE4\"", shown.After("drag bike3 -170 0"));
		Assert.Contains("power 37%", shown.After("drag bike3 -170 0"));
		Assert.Contains("YOU DO NOT HAVE ENOUGH cash!", shown.After("tap bButtonBike"));
		Assert.Equal("0", PlayerPrefs.GetString("playerMoney"));
	}

	[Fact]
	public void ABoughtBikeIsSelectedAndSoldAndStaysSoldAfterAnUpgrade()
	{
		// Buys bike2, equips bike1 and then bike2, sells bike2 and buys an engine level; the sale
		// refunds the full 1500, since 18500 + 1500 - 300 = 19700, and 300 is the engine price
		// also seen in the popup test.
		string shown = Play.Run(Rich, Play.ToMenus.Then("tap BikesButton", "tap bike2", "tap bButtonBike", "tap yesButton",
			"tap bike1", "tap eButtonBike", "tap yesButton", "tap bike2", "tap eButtonBike", "tap yesButton",
			"tap sButtonBike", "tap yesButton", "tap UpgradeButton", "tap bButtonUpgrade", "tap yesButton"));
		Assert.Contains("Are you sure! \\nyou would like to purchase this bike?", shown);
		Assert.Matches("pref: playerMoney=18500\n  pref: bike2Upg=engine#0#1,[\\s\\S]*pref: currBike=bike2", shown);
		// Selling the current bike clears its upgrade string and makes bike1 current again, so the
		// later engine upgrade lands on bike1 as engine#1#2.
		Assert.Matches("pref: currBike=bike1[\\s\\S]*pref: currBike=bike2[\\s\\S]*pref: bike2Upg=\n", shown);
		Assert.Equal("", PlayerPrefs.GetString("bike2Upg"));
		Assert.Equal("bike1", PlayerPrefs.GetString("currBike"));
		Assert.StartsWith("engine#1#2,", PlayerPrefs.GetString("bike1Upg"));
		Assert.Equal("19700", PlayerPrefs.GetString("playerMoney"));

		// selling a bike that is not the current one keeps the current bike
		shown = Play.Run(Rich, Play.ToMenus.Then("tap BikesButton", "tap bike2", "tap bButtonBike", "tap yesButton",
			"tap bike3", "tap bButtonBike", "tap yesButton", "tap bike2", "tap sButtonBike", "tap yesButton", "tap HomeButton"));
		// bike3 was bought last and so stays current when bike2 is sold; its home power bar reads
		// 35%.
		Assert.Equal("bike3", PlayerPrefs.GetString("currBike"));
		Assert.Contains("powerBarHome: \"power 35%\"", shown.After("tap HomeButton"));
	}

	[Fact]
	public void UpgradeLevelsAreBoughtInTurnAndOwnedOnesEquipped()
	{
		// turboPart previews the next level (27% to 28%). Right steps to a level that is not yet
		// reachable and shows LOCKED, and left returns to the buyable one at $250. Two purchases
		// cost 250 and then 500 (20000 to 19750 to 19250), and equipping one step left turns
		// turbo#2#3 into turbo#1#3.
		string shown = Play.Run(Rich, Play.ToMenus.Then("tap UpgradeButton", "tap turboPart", "tap rightButton", "tap leftButton",
			"tap bButtonUpgrade", "tap yesButton", "tap rightButton", "tap bButtonUpgrade", "tap yesButton", "tap leftButton",
			"tap eButtonUpgrade", "tap yesButton"));
		Assert.Contains("power 27% -> 28%", shown.After("tap turboPart"));
		Assert.Contains("lButtonUpgrade/txt: \"LOCKED\"", shown.After("tap rightButton"));
		Assert.Contains("bButtonUpgrade/Price: \"$250\"", shown.After("tap leftButton"));
		Assert.Matches("playerMoney=19750[\\s\\S]*bike1Upg=engine#0#1,turbo#1#2,[\\s\\S]*INSTALLED", shown);
		Assert.Matches("playerMoney=19250[\\s\\S]*turbo#2#3[\\s\\S]*EQUIP", shown);
		// The full string lists seven parts in a fixed order, and every part left untouched keeps
		// #0#1.
		Assert.Equal("engine#0#1,turbo#1#3,trans#0#1,ecu#0#1,nitro#0#1,wheels#0#1,frame#0#1", PlayerPrefs.GetString("bike1Upg"));
	}

	[Fact]
	public void AnOpenPopupTakesTheTouchesAroundItUntilAnswered()
	{
		// While the purchase popup is open, tapping BikesButton must not open the showroom;
		// answering yes still completes the 300 engine purchase.
		string shown = Play.Run(Rich, Play.ToMenus.Then("tap UpgradeButton", "tap bButtonUpgrade", "tap BikesButton", "tap yesButton"));
		Assert.DoesNotContain("bike1Image", shown.After("tap BikesButton"));
		Assert.Contains("pref: bike1Upg=engine#1#2,", shown.After("tap yesButton"));
		Assert.Equal("19700", PlayerPrefs.GetString("playerMoney"));

		// This run skips ToMenus: offline after six seconds, the first guest tap only brings up
		// the connectivity popup, and only the guest tap after okButton loads the next scene.
		shown = Play.Run("wait 6", "offline", "tap fbButton", "tap guestButton", "tap okButton", "tap guestButton");
		Assert.DoesNotContain("scene: loading", shown.After("tap guestButton"));
		Assert.Contains("scene: loading", shown.After("tap guestButton", 2));
	}

	[Fact]
	public void StatsShowTheOverviewAndOwnedBikesOnly()
	{
		// bike2 is not owned at the start, so its stats show -- for the level instead of a number.
		string shown = Play.Run(Play.ToMenus.Then("tap statsCommonButton", "tap statsBike1", "tap statsBike2"));
		Assert.Contains("overviewStats/tRaces/value: \"0 races\"", shown.After("tap statsCommonButton"));
		Assert.Contains("bikeStats/tLevel/value: \"1 level\"", shown.After("tap statsBike1"));
		Assert.Contains("bikeStats/tLevel/value: \"-- level\"", shown.After("tap statsBike2"));
	}

	[Fact]
	public void OptionsSaveTheSwitchesAndOpenPagesAndLinks()
	{
		// Tapping a switch named for its current state flips it: sfxOn, vibrateOn and musicOn
		// store 0, shakeOff stores 1, and with music at 0 the menu music stops.
		string shown = Play.Run(Play.ToMenus.Then("tap OptionsButton", "tap sfxOn", "tap shakeOff", "tap vibrateOn", "tap musicOn",
			"tap shareButton", "tap tweetButton", "tap moreButton", "tap achieveButton", "tap OptionsButton", "tap creditsButton"));
		Assert.Equal(new[] { 0, 1, 0, 0 }, new[] { "sfxState", "shakeState", "vibrateState", "musicState" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.False(GameObject.Find("menuBG").GetComponent<AudioSource>().isPlaying);
		Assert.Contains("facebook: post http://game-server.example/racer/socialPost.php", shown);
		Assert.Contains("url: http://twitter.com/intent/tweet?", shown);
		Assert.Contains("url: http://www.studio.example/", shown);
		Assert.Contains("achieve1/name: \"FIRST WIN\"", shown.After("tap achieveButton"));
		Assert.Contains("CreditsManager: \"CREDITS", shown.After("tap creditsButton"));

		// Turning music off and then on again restarts the menuBG sound.
		shown = Play.Run(Play.ToMenus.Then("tap OptionsButton", "tap musicOn", "tap musicOff"));
		Assert.Contains("sound: menuBG", shown.After("tap musicOff"));
		Assert.True(GameObject.Find("menuBG").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void CoinPacksAskTheBillingWhichGivesNothingUnpaid()
	{
		// The four packs ask billing for sc, sc2, sc3 and sc4; an unpaid purchase adds no money,
		// and offline a second tap on the first pack gets the connectivity popup instead.
		string shown = Play.Run(Play.ToMenus.Then("tap StoreButton", "tap coinPack1", "tap coinPack2", "tap coinPack3", "tap coinPack4",
			"offline", "tap coinPack1"));
		foreach (string pack in new[] { "sc", "sc2", "sc3", "sc4" })
			Assert.Contains("billing: purchase " + pack + ": unpaid", shown);
		Assert.Equal("0", PlayerPrefs.GetString("playerMoney"));
		Assert.Contains("No internet Connectivity!", shown.After("tap coinPack1", 2));
	}

	[Fact]
	public void CreditsScrollWrapAndStartOverOnReopening()
	{
		// 1.4 a frame from 0: past 2200 after 1572 frames it goes back by 2200
		string shown = Play.Run(Play.ToMenus.Then("tap creditsCommonButton", "wait 30"));
		Assert.DoesNotContain("has no receiver", shown.After("tap creditsCommonButton"));
		// After 30 seconds the scroll must sit between 300 and 420, and no scroll message may lack
		// a receiver.
		Assert.InRange(GameObject.Find("CreditsManager").transform.position.y, 300f, 420f);

		// Leaving after 20 seconds and reopening restarts the scroll, so y is small again (1 to
		// 100).
		Play.Run(Play.ToMenus.Then("tap creditsCommonButton", "wait 20", "tap HomeButton", "tap creditsCommonButton"));
		Assert.InRange(GameObject.Find("CreditsManager").transform.position.y, 1f, 100f);
	}
}
