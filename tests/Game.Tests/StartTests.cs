/*
 * Drives the game with scripted steps through Play.Run, which returns a text transcript of what
 * was shown, and checks slices of it taken after a given step; a second argument to After picks a
 * later occurrence of that step. The tests follow startup from the logo fade to login, the guest
 * path into the menus, first-run preferences, page buttons, the quit prompt and spinning the home
 * model.
 */
using UnityEngine;
using Xunit;

// From the logo to the menus.
public class StartTests
{
	[Fact]
	public void TheLogoFadesThenLoginOpens()
	{
		// The waits end at 0.5, 2.5, 4.5, 5 and 6 seconds, so login is expected only between 5 and
		// 6 seconds.
		string shown = Play.Run("wait 0.5", "wait 2", "wait 2", "wait 0.5", "wait 1");
		Assert.Contains("texture: logo a=0.31", shown.After("wait 0.5"));
		Assert.EndsWith("texture: black | texture: logo", shown.After("wait 2"));
		Assert.Contains("texture: logo a=0.52", shown.After("wait 2", 2));
		Assert.DoesNotContain("scene: login", shown.After("wait 0.5", 2));
		Assert.Contains("scene: login", shown.After("wait 1"));
	}

	[Fact]
	public void AGuestGoesThroughLoadingIntoTheMenus()
	{
		string shown = Play.Run(Play.ToMenus);
		Assert.Contains("pref: playerName=John", shown);
		// Removing carriage returns lets an empty tableId match on any platform's line ending.
		Assert.Contains("pref: tableId=\n", shown.Replace("\r", ""));
		Assert.Matches("scene: loading[\\s\\S]*Tip: \"TIP:[\\s\\S]*scene: interface", shown);
		Assert.Contains("playerMoneyHome/money: \"0\"", shown);
		Assert.Contains("pref: firstTimeUse=1", shown);
	}

	[Fact]
	public void TheFirstRunDefaultsAreWrittenOnce()
	{
		// A saved playerMoney counts as a previous run, so firstTimeUse must not be written again.
		string shown = Play.Run(Play.Saved("playerMoney", "750"), Play.ToMenus);
		Assert.DoesNotContain("firstTimeUse", shown);
		Assert.Contains("playerMoneyHome/money: \"750\"", shown);
		Assert.Contains("powerBarHome: \"power 27%\"", shown);
		Assert.Contains("gripBarHome: \"grip 60%\"", shown);
	}

	[Fact]
	public void EachCommonButtonOpensItsPageOnce()
	{
		string shown = Play.Run(Play.ToMenus.Then("tap BikesButton", "tap BikesButton", "tap HomeButton"));
		string bikes = shown.After("tap BikesButton");
		Assert.Contains("bike1Image/txt: \"BIKE1\"", bikes);
		Assert.Contains("powerBarHome: (hidden)", bikes);
		// With the step headers removed and no colon left, the second tap changed nothing on
		// screen.
		Assert.DoesNotContain(":", shown.After("tap BikesButton", 2).Replace("== tap BikesButton", ""));
		Assert.Contains("bike1Image/txt: (hidden)", shown.After("tap HomeButton"));

		// a comma-decimal device reads the layout's decimal depths as the layout means them
		shown = Play.WithCommas(() => Play.Run(Play.ToMenus.Then("tap BikesButton")));
		Assert.Contains("bike1Image/txt: \"BIKE1\"", shown.After("tap BikesButton"));
	}

	[Fact]
	public void EscapeOrBackspaceAsksBeforeQuittingOnLoginAndInTheMenus()
	{
		foreach (string[] start in new[] { new[] { "wait 6" }, Play.ToMenus })
		{
			string shown = Play.Run(start.Then("key Escape", "tap noButton", "key Backspace", "tap yesButton"));
			Assert.Contains("Do you really want to quit this game?", shown.After("key Escape"));
			Assert.Contains("Do you really want to quit this game?", shown.After("key Backspace"));
			// Exactly one quit line shows that tapping noButton cancelled the first prompt.
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(shown, "\n  quit"));
			Assert.Contains("  quit", shown.After("tap yesButton"));
		}
	}

	[Fact]
	public void DraggingTheHomeModelSpinsItUnlessTheDragBeganOnAButton()
	{
		// Each call runs a new session and reads the home model's yaw.
		float Turned(string drag)
		{
			Play.Run(Play.ToMenus.Then(drag));
			return GameObject.Find("Home(Clone)").transform.eulerAngles.y;
		}
		float still = Turned("drag Home(Clone) 0 0");
		Assert.Equal(still, Turned("drag quickRaceButton 200 0"), 1);
		Assert.NotEqual(still, Turned("drag Home(Clone) 200 0"), 1);
	}
}
