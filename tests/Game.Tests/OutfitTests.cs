/*
 * Checks the customisation side of the game: buying a rider outfit against saved money, painting
 * and turning the bike preview, the achievement flags kept in the achievement preference, the
 * perfect-shift counters Shift_Checker saves, and the body-part preview. Most tests run a script
 * with Play.Run and then read its log. Others read the preferences and scene objects left behind,
 * finding those objects by name with Live.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Rider outfits, bike paint, achievements and the body-part preview.
public class OutfitTests
{
	/// <summary>
	/// First throws when no engine object has the name, so a missing object fails the test.
	/// </summary>
	static GameObject Live(string name)
	{
		return Engine.Objects.First(o => o.name == name);
	}

	[Fact]
	public void BuyingAnOutfitTakesTheMoneyAndDressesTheRidersFromTheWardrobe()
	{
		// Starts with 400 money and 4 earlier purchases. Shoes 5 at $450 is refused, while shoes 4
		// is bought and leaves 40, so it cost 360. The purchase count then reaches 5.
		string shown = Play.Run(Play.Saved("playerMoney", "400", "costumePurchase", 4),
			Play.ToMenus.Then("tap JohnCustomButton", "tap shoesTab", "tap shoesItem5", "tap bButtonJCustom", "tap okButton",
				"tap shoesItem4", "tap bButtonJCustom", "tap yesButton", "wait 3", "tap HomeButton", "tap quickRaceButton"));
		// Selecting an item dresses the preview rider before anything is bought.
		Assert.Contains("johnC(Clone): \"wearing: helmet_1 shirt_1 pants_2 shades_1 shoes_5\"", shown.After("tap shoesItem5"));
		Assert.Contains("bButtonJCustom/Price: \"$450\"", shown.After("tap shoesItem5"));
		Assert.Contains("YOU DO NOT HAVE ENOUGH CASH!", shown.After("tap bButtonJCustom"));
		Assert.Contains("Are you sure!", shown.After("tap bButtonJCustom", 2));
		string bought = shown.After("tap yesButton");
		Assert.Contains("playerMoneyJCustom/money: \"40\"", bought);
		Assert.Contains("eButtonJCustom/txt: \"IN USE\"", bought);
		// The saved wardrobe is what the home rider and the race rider are dressed from later in
		// the same run.
		Assert.Contains("shoesMesh_obj#S_1#shoes_4", PlayerPrefs.GetString("johnWardrobe"));
		Assert.Equal(5, PlayerPrefs.GetInt("costumePurchase"));
		// the fifth purchase unlocks LOOKING GOOD; its popup is gone 3 s later
		Assert.Contains("achievePopUpBg/name: \"LOOKING GOOD\"", bought);
		Assert.Contains("achievePopUpBg/name: (hidden)", shown.After("wait 3", 2));
		Assert.Contains("johny(Clone): \"wearing: helmet_1 shirt_1 pants_2 shades_1 shoes_4\"", shown.After("tap HomeButton"));
		// the race rider (JohnTextureManager) wears it too
		Assert.Contains("scene: GAMEPLAY", shown.After("tap quickRaceButton"));
		// In the race, the player's shoes mesh carries the bought texture on its first child.
		Transform shoes = Live("John_Player").transform.FindChild("Customisation_Grp/shoesMesh_obj");
		Assert.Equal("shoes_4", shoes.GetChild(0).renderer.material.mainTexture.name);
	}

	[Fact]
	public void PaintColoursTheBikeBodyAndADragTurnsIt()
	{
		string shown = Play.Run(Play.ToMenus.Then("tap BikeCustomButton", "tap redColor", "drag bike1B(Clone) 50 0"));
		// The preview spins by itself: 5 degrees on opening, 10 after the colour tap.
		Assert.Contains("bike1B(Clone): \"body colour: blue, turned 5 deg\"", shown.After("tap BikeCustomButton"));
		Assert.Contains("bike1B(Clone): \"body colour: red, turned 10 deg\"", shown.After("tap redColor"));
		// the idle spin alone adds about 7 degrees; the 45-pixel drag turns it 90 degrees back
		Assert.Contains("bike1B(Clone): \"body colour: red, turned 287 deg\"", shown.After("drag bike1B(Clone) 50 0"));
		// The rotating camera's Mouse target is the bike clone, which is why a drag turns the
		// bike.
		Assert.Same(Live("bike1B(Clone)").transform, Live("RotCamera(Clone)").GetComponent<Mouse>().target);
	}

	[Fact]
	public void WinsAndRacesUnlockAchievementsAndTheListShowsTheLocks()
	{
		// A first win and 100 quick completions are saved, so entering as guest completes two
		// achievements at once. The popup then shows the count rather than a name, and hides 3 s
		// later.
		string shown = Play.Run(Play.Saved("firstRace", 1, "quickComplete", 100),
			"wait 6", "tap guestButton", "wait 2.5", "wait 3", "tap achieveCommonButton");
		Assert.Contains("achievePopUpBg/multi: \"2 achievements are completed !\"", shown.After("wait 2.5"));
		Assert.Contains("achievePopUpBg/multi: (hidden)", shown.After("wait 3"));
		// Flags are saved as name#0 or name#1 pairs, with begin first. The list marks LOCKED only
		// on entries whose flag is not set.
		Assert.StartsWith("begin#1,tutorial#0,", PlayerPrefs.GetString("achievement"));
		Assert.Contains("raceM#1,", PlayerPrefs.GetString("achievement"));
		string list = shown.After("tap achieveCommonButton");
		Assert.Contains("achieve1/name: \"FIRST WIN\"", list);
		Assert.DoesNotContain("achieve1/lock", list);
		Assert.DoesNotContain("achieve9/lock", list);
		Assert.Contains("achieve2/lock: \"LOCKED\"", list);
		Assert.Contains("achieve8/lock: \"LOCKED\"", list);
	}

	[Fact]
	public void ThePlayersPerfectShiftsAreCountedAndUnlockShiftExpertAndDazzler()
	{
		// Reaching the menus first creates the achievement popup that the last check reads.
		Play.Run(Play.ToMenus);
		Shift_Checker race = new Shift_Checker(9000);
		race.change_rates(-3, 1, 3, -1);
		// zone 8000, length 1000: 8000 perfect, 8500 late, 7000 good
		foreach (float rpm in new float[] { 8000, 8000, 8000, 8500, 8000, 8000, 7000, 8000 })
		{
			// count_shift saves running totals after each graded shift. That gives 3 + 2 + 1 = 6
			// perfect shifts, with a longest row of 3 at the start, since 8500 and 7000 break the
			// row.
			race.Checker(rpm, 8000, 10, 1000);
			race.count_shift();
		}
		Assert.Equal(6, PlayerPrefs.GetInt("perfectShift"));
		Assert.Equal(3, PlayerPrefs.GetInt("perfectRow"));
		AchievementStatus.checkForAchievement();
		Assert.Contains("shiftExp#0,", PlayerPrefs.GetString("achievement"));
		// a new race counts its own row; the longest row is kept
		race = new Shift_Checker(9000);
		race.change_rates(-3, 1, 3, -1);
		for (int i = 0; i < 5; i++)
		{
			race.Checker(8000, 8000, 10, 1000);
			race.count_shift();
		}
		// Five more perfects make 11 in all. The row of 5 beats the kept 3 and unlocks shiftExp
		// and dazz together, so the popup counts 2.
		Assert.Equal(11, PlayerPrefs.GetInt("perfectShift"));
		Assert.Equal(5, PlayerPrefs.GetInt("perfectRow"));
		AchievementStatus.checkForAchievement();
		Assert.Contains("shiftExp#1,", PlayerPrefs.GetString("achievement"));
		Assert.Contains("dazz#1,", PlayerPrefs.GetString("achievement"));
		Assert.Equal("2 achievements are completed !", Live("multi").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void PressingABodyPartShowsItsSecondVariantUntilRelease()
	{
		// Each press swaps one part to its -2 texture while the other four stay -1. After the
		// fifth release, all five are -1 again.
		string shown = Play.Run("scene preview", "press top", "release", "press face", "release", "press pants", "release",
			"press hair", "release", "press shoes", "release");
		foreach (string part in new[] { "top", "face", "pants", "hair", "shoes" })
		{
			string pressed = shown.After("press " + part);
			Assert.Matches("male_" + part + "-2", pressed);
			Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(pressed, "male_[a-z]+-1").Count);
		}
		Assert.Equal(5, System.Text.RegularExpressions.Regex.Matches(shown.After("release", 5), "male_[a-z]+-1").Count);
	}
}
