/*
 * Drives the game through scripted runs with Play.Run and checks the online features: a sign-in
 * that is refused offline, the score sent on reaching the menus, the leaderboard order and rank,
 * the promo popup, and the sign-in button's own listeners. SignedIn and Money750 are setup actions
 * passed to Play.Run ahead of the steps. Ask talks to the game server directly, either to read
 * what the game submitted or to plant rival scores. Most assertions read the returned log, cut
 * after a step with After.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Facebook login, earnings, the leaderboard and rank, cross-promotion.
public class OnlineTests
{
	static readonly string[] FbToMenus = { "wait 6", "tap fbButton", "wait 3" };

	/// <summary>
	/// Runs the optional setup first and then sets the Facebook id and name the login reports.
	/// Chaining this way lets one setup also save money or rivals.
	/// </summary>
	static Action SignedIn(Action first = null)
	{
		return () => { first?.Invoke(); FacebookAndroid.UserId = "1001"; FacebookAndroid.UserName = "Ann Lee"; };
	}

	static readonly Action Money750 = Play.Saved("playerMoney", "750");

	// a request to the server stand-in at the game's own host
	static string Ask(string pathAndQuery)
	{
		Engine.ServerPort = Stubs.GameServer.Start();
		WWW w = new WWW("http://game-server.example" + pathAndQuery);
		return w.isDone ? w.text : null;
	}

	[Fact]
	public void FacebookLoginRegistersThePlayerElseTheLoginStays()
	{
		string shown = Play.Run("wait 6", "offline", "tap fbButton", "tap okButton", "online", "tap fbButton", "wait 2");
		Assert.Contains("popUP/popUpBox/txt: \"No internet Connectivity!\"", shown.After("tap fbButton"));
		Assert.DoesNotContain("facebook: login", shown.After("tap fbButton"));
		Assert.Equal("login", Engine.CurrentScene);

		shown = Play.Run(SignedIn(), FbToMenus);
		// The order matters: login, then the "me" graph request, then tableId and playerName on
		// consecutive lines. Carriage returns are stripped so the newline in the pattern matches.
		Assert.Matches("facebook: login 1001[\\s\\S]*graphRequest me GET[\\s\\S]*pref: tableId=1\n  pref: playerName=Ann Lee", shown.Replace("\r", ""));
		Assert.Equal("interface", Engine.CurrentScene);
		Assert.Equal("1", PlayerPrefs.GetString("tableId"));
	}

	[Fact]
	public void EnteringTheMenusSignedInSubmitsTheMoney()
	{
		Play.Run(SignedIn(Money750), FbToMenus);
		Assert.Contains("<player fname=\"1001\" score=\"750\"/>", Ask("/CommonBoard/leaderboard.php?tableName=John&showMax=10"));
	}

	[Fact]
	public void TheLeaderboardListsBestFirstAndRanksOnlyASignedInPlayer()
	{
		// Registers each rival, taking its user id from the third '~' field of the answer, then
		// posts its highest score: 5000 above the player's 750 and 100 below it.
		Action rivals = () =>
		{
			foreach (string r in new[] { "rivalA~5000", "rivalB~100" })
			{
				string uid = Ask("/GSCommonBoard/userManager.php?action=authenticate&fbid=" + r.Split('~')[0] + "&auth=x").Split('~')[2];
				Ask("/CommonBoard/scoreManager.php?action=highest&tableName=John&fid=0&uid=" + uid + "&value=" + r.Split('~')[1]);
			}
		};
		string shown = Play.Run(SignedIn(() => { Money750(); rivals(); }), FbToMenus.Then("tap leaderHomeButton")).After("tap leaderHomeButton");
		// Rows are sorted by score descending (5000, 750, 100), so the player is row 2 and rank 2.
		Assert.Matches("leaderRow1/name: \"rivalA\"\n.*leaderRow1/score: \"5000\"\n.*leaderRow2/name: \"1001\"\n.*leaderRow2/score: \"750\"\n.*leaderRow3/name: \"rivalB\"", shown.Replace("\r", ""));
		Assert.Contains("yourRank/score: \"YOUR RANK IS 2\"", shown);

		shown = Play.Run(() => { Money750(); rivals(); }, Play.ToMenus.Then("tap leaderHomeButton"));
		Assert.Contains("leaderRow1/name: \"rivalA\"", shown);
		Assert.DoesNotContain("YOUR RANK", shown);
		Assert.Null(GameObject.Find("yourRank"));
	}

	[Fact]
	public void TheShownPromoOpensItsLinkOrCloses()
	{
		string shown = Play.Run(Play.ToMenus);
		Assert.Contains("/promoApp/promo.png", shown);
		CrossPromotionalAd.ShowAd();
		Engine.Frame();
		Assert.Equal(new[] { "texture: promo", "button: [tryNow]", "button: [noThanks]" }, Engine.Drawn);
		Engine.Log.Clear();
		// GUI y runs top-down and mouse y bottom-up, so Screen.height minus 445 hits tryNow and
		// minus 595 hits noThanks.
		Engine.SendMouse(EventType.MouseUp, new Vector2(800, Screen.height - 445));
		Assert.Contains("url: http://127.0.0.1:", string.Join("\n", Engine.Log));
		Assert.Contains("/promoApp/app?store=android", string.Join("\n", Engine.Log));
		Engine.SendMouse(EventType.MouseUp, new Vector2(800, Screen.height - 595));
		Engine.Frame();
		Assert.Empty(Engine.Drawn);
	}

	[Fact]
	public void FacebookLoginsOwnButtonSignsInAndLogsTheName()
	{
		string shown = Play.Run(SignedIn(), "wait 6", "tap FacebookLogin", "wait 3");
		Assert.Contains("flurry: setUserID YOUR_FLURRY_ANDROID_KEY", shown);
		Assert.Contains("drawn: button: Facebook", shown);
		// both sign-in listeners (FacebookLogin's and LoginManager's) ask for "me": each answer logs the name
		Assert.Equal(2, Regex.Matches(shown.After("tap FacebookLogin"), "log: Ann Lee").Count);
		Assert.Equal("interface", Engine.CurrentScene);
	}
}
