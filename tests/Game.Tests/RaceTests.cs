/*
 * Plays quick races end to end with Play.Run, then checks the game singletons, textures and
 * preferences left when the script stops. Race builds a script from the menus to the race and
 * appends steps. Launched, Staged, Won and Lost are shared scripts, each built on an earlier one.
 * Their timings matter because the intro, the countdown, the tutorial pauses and the green zones
 * fall at fixed moments. Tests that need the tutorial done save Tutorial as 1 first, because a
 * first race pauses until the player acts.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// A quick race from the home button, through GAMEPLAY, to the game-over screen and back.
public class RaceTests
{
	/// <summary>
	/// Reaches the menus, taps the quick race button, then appends the given steps.
	/// </summary>
	static string[] Race(params string[] more) => Play.ToMenus.Then("tap quickRaceButton").Then(more);

	// a first race (the tutorial pauses at the accelerator): intro skipped, staged, a perfect launch
	static readonly string[] Launched = Race("wait 3", "tap accelerator", "wait 1", "tap accelerator", "wait 2.95", "press accelerator", "wait 0.66", "release");

	// a race with the tutorial done: intro skipped, staged; green comes about 4 s later
	static readonly string[] Staged = Race("wait 1", "tap accelerator", "tap accelerator");

	// the first race won: a shift at each green zone the tutorial pauses at
	static readonly string[] Won = Launched.Then("wait 3", "tap shift", "wait 1", "tap shift", "wait 1", "tap shift", "wait 1", "tap shift", "wait 1", "tap shift", "wait 15");

	// tutorial done, no shifts: lost
	static readonly string[] Lost = Staged.Then("wait 30");

	/// <summary>
	/// The JohnPlayer singleton, read after Play.Run returns, so it is the last race's rider.
	/// </summary>
	static JohnPlayer John => JohnPlayer.johnPlayer;

	/// <summary>
	/// Name of the main texture on a named scene object. The lights and the nitro icon show their
	/// state this way.
	/// </summary>
	static string Texture(string name) => GameObject.Find(name).renderer.material.mainTexture.name;

	/// <summary>
	/// Counts only whole log lines equal to the text, indented by two spaces with an optional
	/// carriage return. This keeps "sound: gear" from also counting longer lines that start the
	/// same way.
	/// </summary>
	static int Count(string shown, string line) => Regex.Matches(shown, "\n  " + line + "\r?\n").Count;

	[Fact]
	public void TheIntroPlaysTheBurnoutAndTheHelmetAndATapSkipsIt()
	{
		// One second in, the burnout intro is playing, and the sound, the rider and camera states
		// and the dust emitter all agree.
		Assert.Contains("sound: burnout", Play.Run(Race("wait 1")));
		Assert.Equal(JohnPlayer.ANIMATIONSTATES.BURNOUT, John._animationState);
		Assert.Equal(StartCameraAnimation.CAMERASTATES.BURNOUT, StartCameraAnimation.startcam._cameraStates);
		Assert.True(John._dustparticles.particleEmitter.emit);

		// At 6 s the helmet is being put on and the game is still in its animation state.
		Play.Run(Race("wait 6"));
		Assert.True(StartCameraAnimation.startcam.wear_helmet);
		Assert.True(John._John.transform.FindChild("Helmet_base_wear").animation.IsPlaying("H_R_prelaunch+WearHelmet"));
		Assert.Equal(JohnPlayer.GAMESTATES.ANIMATION, John._gameState);

		// A tap during the intro skips it: the game goes idle, the start camera script turns off
		// and the following camera turns on.
		Play.Run(Race("wait 1", "tap accelerator"));
		Assert.Equal(JohnPlayer.GAMESTATES.IDLE, John._gameState);
		Assert.False(Camera.main.GetComponent<StartCameraAnimation>().enabled);
		Assert.True(Camera.main.GetComponent<Dynamic_Camera>().enabled);
	}

	[Fact]
	public void ATapOrAShakeStagesTheCountdownAndGreenStartsTheClock()
	{
		// With the tutorial done, the second tap stages the bike. The tree sounds three times
		// during the 3.3 s wait, and green follows a second later, showing gear 1 and starting the
		// clock.
		string shown = Play.Run(Play.Saved("Tutorial", 1), Race("wait 1", "tap accelerator", "wait 1", "tap accelerator", "wait 3.3", "wait 1", "wait 1"));
		Assert.DoesNotContain("sound: tree", shown.After("wait 1", 2));
		Assert.Contains("sound: tree (x3)", shown.After("wait 3.3"));
		string green = shown.After("wait 1", 3);
		Assert.Contains("sound: tree1", green);
		Assert.Contains("HUD/gear: \"1\"", green);
		Assert.Matches("HUD/time: \"0\\.[1-9]", green);
		Assert.Equal(IGameManager.GAMESTATES.RACESTART, IGameManager.igameManager._gameState);
		// After green, light_1 to light_7 show five yellows off, green off and red on, in that
		// order.
		Assert.Equal("yellow_off yellow_off yellow_off yellow_off yellow_off green_off red_on", string.Join(" ", Enumerable.Range(1, 7).Select(i => Texture("light_" + i))));
		Assert.InRange(Timer._timer.seconds, 1.5f, 2f);

		// shake mode from the options, its tutorial done: a device at rest stages nothing by itself;
		// shakes stage, launch and shift
		shown = Play.Run(Play.Saved("shakeState", 1, "ShakeTutorial", 1),
			Race("wait 1", "tap accelerator", "wait 2", "shake", "wait 3.2", "wait 1", "shake", "wait 2.4", "shake"));
		// In shake mode the 2 s wait alone stages nothing. The first shake stages, green without a
		// shake shows no gear, the next shake launches into gear 1, and the last one shifts to
		// gear 2.
		Assert.DoesNotContain("sound: tree", shown.After("wait 2"));
		Assert.Contains("sound: tree (x3)", shown.After("wait 3.2"));
		Assert.Contains("sound: tree1", shown.After("wait 1", 2));
		Assert.DoesNotContain("HUD/gear", shown.After("wait 1", 2));
		Assert.Contains("HUD/gear: \"1\"", shown.After("shake", 2));
		Assert.Contains("HUD/gear: \"2\"", shown.After("shake", 3));
	}

	[Fact]
	public void TheLaunchIsGradedByTheRevsAtGreen()
	{
		// bike1: auto acceleration 49 less 2 for its weight; a perfect launch adds 3, an early one takes 3
		Play.Run(Launched);
		// Launched presses 2.95 s after staging and holds for 0.66 s, so the revs sit in the peak
		// zone at green. The result is a full wheelie and 47 + 3 = 50.
		Assert.Equal(JohnPlayer.ANIMATIONSTATES.FULLWHEELIE, John.current);
		Assert.Equal(50, John._autoAcceleration);

		// The accelerator is never pressed, so the launch is early: a half wheelie and 47 - 3 =
		// 44.
		Play.Run(Race("wait 3", "tap accelerator", "wait 1", "tap accelerator", "wait 2.9", "wait 1.16"));
		Assert.Equal(JohnPlayer.ANIMATIONSTATES.HALFWHEELIE, John.current);
		Assert.Equal(44, John._autoAcceleration);
	}

	[Fact]
	public void ShiftingUpIsGradedAndTheHudShowsItWithVibrationOff()
	{
		// vibration OFF stops only the vibration: the HUD's clock still runs
		string shown = Play.Run(Play.Saved("vibrateState", 0), Launched.Then("wait 3"));
		// Three seconds after the launch, speed is in the forties and the clock is past 3 s. The
		// fourth shift light shows its perfect texture, which marks the green zone.
		Assert.Matches("HUD/speed: \"4[0-9.]+\"\n  HUD/time: \"3\\.[0-9]+\"", shown.After("wait 3", 3).Replace("\r", ""));
		Assert.Equal("light1 light2 light3 light4_perfect", string.Join(" ", Enumerable.Range(1, 4).Select(i => Texture("shift_light" + i))));

		// a shift in the green zone is perfect, one just after it early
		shown = Play.Run(Play.Saved("vibrateState", 0), Launched.Then("wait 3", "tap shift", "tap shift"));
		Assert.Contains("pref: perfectShift=1", shown.After("tap shift"));
		Assert.Contains("HUD/gear: \"2\"", shown.After("tap shift"));
		Assert.Contains("HUD/gear: \"3\"", shown.After("tap shift", 2));
		Assert.Equal(2, Count(shown, "sound: gear"));
		Assert.DoesNotContain("perfectShift", shown.After("tap shift", 2));
		Assert.Equal(50 + 3 - 3, John._autoAcceleration);
		Assert.DoesNotContain("vibrate", shown);
	}

	[Fact]
	public void NitroAfterANitroUpgradeBoostsOnceARace()
	{
		// Without the nitro upgrade, the button does nothing and the icon stays off.
		Assert.DoesNotContain("sound: nitro", Play.Run(Launched.Then("tap nitro", "wait 1")));
		Assert.False(IInputManager._Iinput._nitroShift);
		Assert.Equal("nitro_off", Texture("nitro"));

		// The upgrade string gives name#equipped#available for each part, and only nitro is
		// equipped. The second tap 2.5 s later plays no sound, because the boost is spent and its
		// flame emitter is off.
		string shown = Play.Run(Play.Saved("Tutorial", 1, "bike1Upg", "engine#0#1,turbo#0#1,trans#0#1,ecu#0#1,nitro#1#1,wheels#0#1,frame#0#1"),
			Staged.Then("wait 4.5", "tap nitro", "wait 2.5", "tap nitro", "wait 1"));
		Assert.Contains("sound: nitro", shown.After("tap nitro"));
		Assert.Equal(1, Count(shown, "sound: nitro"));
		Assert.False(John._nitroEnable);
		Assert.Equal("nitro_off", Texture("nitro"));
		Assert.False(GameObject.Find("Fire_Pup(Clone)").particleEmitter.emit);
	}

	[Fact]
	public void TheRiderAheadWinsAndTheResultIsWritten()
	{
		// Winning the first race sets four flags to 1 and records the race in both stat strings:
		// distance 1200, one race, one victory.
		Play.Run(Won);
		Assert.Equal(IGameManager.RACERESULT.WIN, IGameManager.igameManager._raceResult);
		Assert.Equal("win", PlayerPrefs.GetString("raceResult"));
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "firstRace", "streak", "quickComplete", "Tutorial" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Matches("^tSpeed#15.*,tDist#1200,.*fHalf#9.*,tRaces#1,tVict#1$", PlayerPrefs.GetString("overview"));
		Assert.Matches("^tLevel#1,tSpeed#15.*,fHalf#9.*,tDist#1200,tVict#1$", PlayerPrefs.GetString("bike1Stats"));

		// A loss with a saved streak of 2 resets firstRace and streak to 0 but keeps quickComplete
		// at 1. The rival's time is the lower one.
		Play.Run(Play.Saved("Tutorial", 1, "streak", 2), Lost);
		Assert.Equal("lose", PlayerPrefs.GetString("raceResult"));
		Assert.True(AiPlayer.aiPlayer._timer < John._timer);
		Assert.Equal(new[] { 0, 0, 1 }, new[] { "firstRace", "streak", "quickComplete" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.EndsWith("tRaces#1,tVict#0", PlayerPrefs.GetString("overview"));
		Assert.EndsWith("tVict#0", PlayerPrefs.GetString("bike1Stats"));

		// a device with decimal commas reads the bike's figures and the saved stats, and writes them back
		Play.WithCommas(() => Play.Run(Play.Saved("Tutorial", 1, "overview", "tSpeed#160.5,tBikes#1,tDist#0,tCash#300,fHalf#9.5,fQuad#0,fOct#0,tRaces#0,tVict#0",
			"bike1Stats", "tLevel#1,tSpeed#160.5,fHalf#9.5,fQuad#0,fOct#0,tDist#0,tVict#0"), Lost));
		// With commas as the decimal mark, the third gear ratio still reads as 3.2. The saved
		// 160.5 comes back with a point, and the 1200 distance is added.
		Assert.Equal(3.2f, John._gearRatio[2]);
		Assert.Matches("^tSpeed#160\\.5,tBikes#1,tDist#1200,tCash#300,fHalf#[0-9]+\\.[0-9]+,fQuad#0,fOct#0,tRaces#1,tVict#0$", PlayerPrefs.GetString("overview"));
		Assert.Matches("^tLevel#1,tSpeed#160\\.5,fHalf#[0-9]+\\.[0-9]+,fQuad#0,fOct#0,tDist#1200,tVict#0$", PlayerPrefs.GetString("bike1Stats"));
	}

	[Fact]
	public void TheGameOverScreenShowsBothRidersAndThePrize()
	{
		// bike1 is level 1: a prize of 400 to 799, a fifth of it on a loss; the bonus is 20 a second of the gap
		foreach (bool win in new[] { true, false })
		{
			// The same checks run for a win and a loss. Each screen must match the JohnPlayer and
			// AiPlayer figures.
			string shown = win ? Play.Run(Won) : Play.Run(Play.Saved("Tutorial", 1), Lost);
			Assert.Contains(win ? "win_loss: \"YOU WIN\"" : "win_loss: \"YOU LOSE\"", shown);
			Assert.Equal(John._timer, shown.Number("player_timer"));
			Assert.Equal(AiPlayer.aiPlayer._timer, shown.Number("AI_timer"));
			Assert.Equal(John._maxSpeed, shown.Number("player_top_speed"), 2);
			Assert.Equal(AiPlayer.aiPlayer._maxSpeed, shown.Number("AI_top_speed"), 2);
			// On a loss the time to 100 shows dashes.
			Assert.Contains(win ? "player_time_to_100: \"5." : "player_time_to_100: \"---\"", shown);
			float prize = shown.Number("win_prize"), bonus = shown.Number("bonus_prize");
			// A loss gets a fifth of the 400..799 range, so 80..159, since 799 / 5 = 159.8 is cut
			// to 159.
			Assert.InRange(prize, win ? 400 : 80, win ? 799 : 159);
			// The bonus is the gap times 20, rounded: a 2.34 s gap gives 46.8, so 47.
			Assert.Equal(Mathf.RoundToInt(Mathf.Abs(John._timer - AiPlayer.aiPlayer._timer) * 20), bonus);
			Assert.Equal(prize + bonus, shown.Number("total"));
			// The total is saved as winPrize in the same float-to-string form the test builds
			// here.
			Assert.Equal("" + (prize + bonus), PlayerPrefs.GetString("winPrize"));
		}
	}

	[Fact]
	public void ContinueAddsThePrizeAndReplayRacesTheSameRival()
	{
		// Continue adds the total to the saved 1000 and clears winPrize.
		string shown = Play.Run(Play.Saved("playerMoney", "1000"), Won.Then("tap continue", "wait 1"));
		int total = (int)shown.Number("total");
		Assert.Contains("pref: playerMoney=" + (1000 + total), shown.After("tap continue"));
		Assert.Contains("playerMoneyHome/money: \"" + (1000 + total) + "\"", shown.After("tap continue"));
		Assert.Equal("", PlayerPrefs.GetString("winPrize"));

		// Replay reloads GAMEPLAY without choosing a new rival, reusing the AI_TEXTURE and
		// BIKE_NUMBER saved for the first race.
		shown = Play.Run(Play.Saved("Tutorial", 1), Lost.Then("tap replay", "wait 1"));
		string rival = Regex.Match(shown, "AI_TEXTURE=aiTextures/(\\w+)").Groups[1].Value;
		string bike = Regex.Match(shown, "BIKE_NUMBER=(\\d+)").Groups[1].Value;
		Assert.Contains("scene: GAMEPLAY", shown.After("tap replay"));
		Assert.DoesNotContain("AI_TEXTURE", shown.After("tap replay"));
		Assert.Equal(rival, GameObject.Find("Ai_character").transform.FindChild("Root_J").renderer.material.mainTexture.name);
		Assert.Equal(bike, "" + PlayerPrefs.GetInt("BIKE_NUMBER"));
	}

	[Fact]
	public void TheRivalRidesEitherBikeOfThePlayersLevel()
	{
		// bike1 is level 1, as is bike2: the rival rides either
		var bikes = new System.Collections.Generic.SortedSet<int>();
		try
		{
			for (Engine.Seed = 1; Engine.Seed <= 4; Engine.Seed++)
			{
				Play.Run(Race("wait 1"));
				bikes.Add(PlayerPrefs.GetInt("BIKE_NUMBER"));
			}
		}
		finally { Engine.Seed = 0; }
		Assert.Equal(new[] { 1, 2 }, bikes);

		// a replay against bike 7: its rider finds each clip it plays
		string shown = Play.Run(Play.Saved("Tutorial", 1, "BIKE_NUMBER", 7, "REPLAY", 1), Lost);
		Assert.Contains("YOU LOSE", shown);
		Assert.DoesNotContain("could not be played", shown);
	}

	[Fact]
	public void TheTutorialsPauseUntilThePlayerActs()
	{
		// first race: paused at the accelerator and at the green zone; the tap resumes
		Assert.Contains("Touch and hold the accelerator", Play.Run(Race("wait 3", "tap accelerator", "wait 1")));
		Assert.Equal(IGameManager.GAMEPLAYSTATE.PAUSE, IGameManager.igameManager._gamePlayState);
		Assert.Equal(0, Time.timeScale);
		string shown = Play.Run(Launched.Then("wait 3", "wait 2", "tap shift"));
		Assert.Contains("Green zone! Tap SHIFT now", shown.After("wait 3", 3));
		// Nothing is logged during the paused 2 s wait.
		Assert.Equal("== wait 2", shown.After("wait 2").Trim());
		// The shift tap resumes the race: gear 2, with the tutorial text cleared.
		Assert.Matches("HUD/gear: \"2\"[\\s\\S]*drawn: \\(nothing\\)", shown.After("tap shift"));

		// the first shake race: shake to stage, to launch on green, to shift
		string[] shakes = Race("wait 1", "tap accelerator", "wait 2", "shake", "wait 4.5", "wait 2", "shake", "wait 3", "shake");
		// Five more shakes 2 s apart keep shifting until the race ends during the 20 s wait, which
		// saves ShakeTutorial=1.
		for (int i = 0; i < 5; i++)
			shakes = shakes.Then("wait 2", "shake");
		shown = Play.Run(Play.Saved("Tutorial", 1, "shakeState", 1), shakes.Then("wait 20"));
		Assert.Contains("Shake the phone to rev up", shown.After("tap accelerator"));
		Assert.Equal("== wait 2", shown.After("wait 2").Trim());
		Assert.Contains("Green light! Shake the phone to launch", shown.After("wait 4.5"));
		Assert.Contains("HUD/time: \"0.4", shown.After("shake", 2));
		Assert.Contains("Green zone! Shake the phone to shift", shown.After("wait 3", 2));
		Assert.Contains("HUD/gear: \"2\"", shown.After("shake", 3));
		Assert.Contains("pref: ShakeTutorial=1", shown.After("wait 20"));
	}

	[Fact]
	public void LoadbikeLoadsTheNamedBikeWithItsEffectsAndAnimations()
	{
		// Starting a race creates JohnBikeCustomManager and the rider that loadbike attaches to.
		Play.Run(Race("wait 1"));
		// Type SPORT and model VMAX select the sports type and the B_V_ clips. The bike11 clone is
		// parented under the rider with its dust and nitro emitters off.
		JohnBikeCustomManager._jbikecustom.loadbike("SPORT", "VMAX", "bike11", null, null, null, null);
		GameObject bike = GameObject.Find("bike11B(Clone)");
		Assert.Same(John.transform, bike.transform.parent);
		foreach (string effect in new[] { "mesh/backwheel/dust/dust_001(Clone)", "mesh/frontwheel/dust1/dust_001(Clone)", "mesh/silencer/nitro/Fire_Pup(Clone)" })
			Assert.False(bike.transform.Find(effect).particleEmitter.emit);
		Assert.Equal(JohnPlayer.BASIC_BIKE_TYPES.SPORTS, John._basicBikeTypes);
		// The clip names are private JohnPlayer fields, so they are read by reflection.
		FieldInfo clip(string name) => typeof(JohnPlayer).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
		Assert.Equal("B_V_Burnout", clip("_Burnout").GetValue(John));
		Assert.Equal("B_V_Wheelie", clip("_Wheelie").GetValue(John));
	}
}
