using System;
using UnityEngine;
using Xunit;

// The career page, its races and the progression.
public class CareerTests
{
	// the saved game, and a stand-in for the race: once GAMEPLAY is up, its result is saved and
	// the game continues to the menus as the results screen's Continue does
	static Action Raced(int stage, int race, string result)
	{
		return () =>
		{
			Play.Saved("activeStage", stage, "activeRace", race)();
			GameObject go = new GameObject("race stand-in");
			go.AddComponent<RaceStandIn>().result = result;
			UnityEngine.Object.DontDestroyOnLoad(go);
		};
	}

	class RaceStandIn : MonoBehaviour
	{
		public string result;

		void Update()
		{
			if (Engine.CurrentScene != "GAMEPLAY")
				return;
			PlayerPrefs.SetString("raceResult", result);
			PlayerPrefs.SetString("goTo", "interface");
			Application.LoadLevel("loading");
			Destroy(gameObject);
		}
	}

	static string[] Race(string stageTab, int race)
	{
		return Play.ToMenus.Then("tap CareerButton", "tap " + stageTab, "tap race" + race, "wait 3");
	}

	[Fact]
	public void TheCareerPageShowsTheStagesAndRacesAndLocksThoseAhead()
	{
		string shown = Play.Run(Play.ToMenus.Then("tap CareerButton", "tap race2", "tap okButton", "tap stage2", "tap race1"));
		string page = shown.After("tap CareerButton");
		Assert.Contains("race10/txt: \"RACE 10\"", page);
		Assert.Contains("hScrollCity/stage10/txt: \"STAGE 10\"", page);
		Assert.Contains("hScrollCity/stage1(Clone)(Clone)/txt: \"STAGE 1\"", page);
		Assert.Contains("popUP/popUpBox/txt: \"Win the races before this one to unlock it!\"", shown.After("tap race2"));
		Assert.Contains("Win the races before this one to unlock it!", shown.After("tap race1"));
		Assert.DoesNotContain("raceMode=career", shown);
	}

	[Fact]
	public void AnUnlockedRaceIsRacedAgainstItsRival()
	{
		// on a device with decimal commas
		string shown = Play.WithCommas(() => Play.Run(Play.Saved("activeStage", 3, "activeRace", 9), Race("stage3", 9)));
		Assert.Matches("raceMode=career\n.*currentStage=3\n.*currentRace=9\n.*stageNum=stage3\n.*raceNum=race9\n.*goTo=GAMEPLAY\n.*scene: loading[\\s\\S]*scene: GAMEPLAY", shown.Replace("\r", ""));
		// Xml/career stage3/race9: rival bike 3, 2400 m, $660, auto acceleration 52.6
		Assert.Equal(3, AiPlayer.aiPlayer._aip._bikeType);
		Assert.Equal(52.6f, AiPlayer.aiPlayer._aip._autoAcceleration);
		Assert.Equal(2400, GameObject.Find("WIN_LINE").transform.position.z);
		Assert.Equal(660, AiPlayer.aiPlayer._winprize);
	}

	[Fact]
	public void AWinOnTheActiveRaceAdvancesTheCareer()
	{
		// the menu opens on the career page; after race 10 comes the next stage
		string shown = Play.Run(Raced(1, 10, "win"), Race("stage1", 10));
		Assert.Contains("pref: activeStage=2\n  pref: activeRace=1", shown.Replace("\r", ""));
		Assert.Contains("race1/txt: \"RACE 1\"", shown.Substring(shown.LastIndexOf("scene: interface")));
		Assert.DoesNotContain("quickRaceButton", shown.Substring(shown.LastIndexOf("scene: interface")));

		// stage 10's races advance as the others; its last race finishes the career
		Play.Run(Raced(10, 4, "win"), Race("stage10(Clone)(Clone)", 4));
		Assert.Equal(5, PlayerPrefs.GetInt("activeRace"));
		Play.Run(Raced(10, 10, "win"), Race("stage10(Clone)(Clone)", 10));
		Assert.Equal(11, PlayerPrefs.GetInt("activeStage"));
		Assert.Contains("all#1", PlayerPrefs.GetString("achievement"));
	}

	[Fact]
	public void ALossOrAnEarlierRaceWonDoesNotAdvance()
	{
		Play.Run(Raced(2, 4, "lose"), Race("stage2", 4));
		Assert.Equal(4, PlayerPrefs.GetInt("activeRace"));
		Play.Run(Raced(2, 4, "win"), Race("stage1", 7));
		Assert.Equal(2, PlayerPrefs.GetInt("activeStage"));
		Assert.Equal(4, PlayerPrefs.GetInt("activeRace"));
		Assert.Equal(7, PlayerPrefs.GetInt("currentRace"));
	}

	// the bonus: 20 a second of the gap between the riders' printed times
	static int Bonus(string shown) => Mathf.RoundToInt(Mathf.Abs(shown.Number("player_timer") - shown.Number("AI_timer")) * 20f);

	[Fact]
	public void ARealCareerRacePaysItsCashOrAFifthPlusTheBonus()
	{
		// a new player's first race (the tutorial pauses at each green zone): won, then Continue
		string shown = Play.Run(Play.ToMenus.Then("tap CareerButton", "tap race1", "wait 12", "press accelerator", "wait 4",
			"tap shift", "wait 2", "tap shift", "wait 2", "tap shift", "wait 2", "tap shift", "wait 2", "tap shift", "wait 2",
			"tap shift", "wait 2", "tap shift", "wait 10", "tap continue", "wait 3"));
		int total = 300 + Bonus(shown); // Xml/career stage1/race1 pays $300
		Assert.Contains("win_loss: \"YOU WIN\"", shown);
		Assert.Contains("win_prize: \"$ 300\"", shown);
		Assert.Contains("total: \"$ " + total + "\"", shown);
		string menus = shown.After("tap continue");
		Assert.Contains("pref: playerMoney=" + total, menus);
		Assert.Contains("pref: activeRace=2", menus);

		// lost (no shifts, tutorial done): a fifth of the cash
		shown = Play.Run(Play.Saved("Tutorial", 1),
			Play.ToMenus.Then("tap CareerButton", "tap race1", "wait 12", "press accelerator", "wait 25"));
		Assert.Contains("win_loss: \"YOU LOSE\"", shown);
		Assert.Contains("win_prize: \"$ 60\"", shown);
		Assert.Contains("total: \"$ " + (60 + Bonus(shown)) + "\"", shown);
	}
}
