using UnityEngine;
using Xunit;

// Issue 3: from the logo to the menus.
public class StartTests
{
	[Fact]
	public void TheLogoFadesThenLoginOpens()
	{
		string shown = Play.Run("wait 5", "wait 1");
		Assert.Contains("texture: logo", shown);
		Assert.True(shown.IndexOf("scene: login") > shown.IndexOf("== wait 1"));
	}

	[Fact]
	public void AGuestGoesThroughLoadingIntoTheMenus()
	{
		string shown = Play.Run(Play.ToMenus);
		Assert.Contains("pref: playerName=John", shown);
		Assert.Contains("pref: tableId=\n", shown.Replace("\r", ""));
		Assert.Matches("scene: loading[\\s\\S]*Tip: \"TIP:[\\s\\S]*scene: interface", shown);
		Assert.Contains("playerMoneyHome/money: \"0\"", shown);
		Assert.Contains("pref: firstTimeUse=1", shown);
	}

	[Fact]
	public void EscapeOnLoginAsksBeforeQuitting()
	{
		string shown = Play.Run("wait 6", "key Escape", "tap noButton", "key Backspace", "tap yesButton");
		Assert.Contains("Do you really want to quit this game?", shown);
		Assert.Equal(1, System.Text.RegularExpressions.Regex.Matches(shown, "\n  quit").Count);
		Assert.True(shown.IndexOf("quit\n", System.StringComparison.Ordinal) > shown.IndexOf("== tap yesButton"));
	}
}
