using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	// "interface": the 3D menus. GameInfo reads the interface layout (Resources/UI/XML/interface.xml);
	// GameManager shows one page at a time and sends Reset / Destroy to the page managers; the objects
	// below are the ones the managers, the adjusters and the popups look up by name.
	public static class InterfaceScene
	{
		public static void Register()
		{
			Engine.RegisterScene("interface", Make);
			InterfacePrefabs.Register();
		}

		static void Make()
		{
			// Unity's script execution order: GameInfo, then GameManager, then AchievementStatus
			GameObject common = Build.Obj("Common");
			Build.Info(common, "interface");
			common.AddComponent<GameManager>();
			Build.Obj("achieveStatus").AddComponent<AchievementStatus>();

			// the menu camera: its intro clip holds the input (InputManager.camMove) until it ends
			GameObject cam = Build.MainCamera();
			Animation camAnim = cam.AddComponent<Animation>();
			camAnim.AddClip("menuCamera", 2f);
			SoundHandler sound = cam.AddComponent<SoundHandler>();
			sound.menuBG = Build.Obj("menuBG", cam).AddComponent<AudioSource>();
			sound.menuBG.loop = true;
			sound.buttonSound = Build.Obj("buttonSound", cam).AddComponent<AudioSource>();
			Build.Obj("InputManager").AddComponent<InputManager>();
			Build.PromoAd();

			Dictionary<string, GameObject> ui = Build.Layout("interface");
			foreach (GameObject go in ui.Values)
			{
				if (go.GetComponent<ScrollAdjuster>() != null)
					go.layer = 2; // the measures: triggers that rays pass through (Ignore Raycast)
				// Nothing touches the managers, the strips (they sit at the camera and move with their
				// tabs, so their box would catch the rays once moved) or the loop borders: no collider.
				if (go.GetComponent<HorizontalTabAdjuster>() != null || go.GetComponent<HorizontalLoopTabAdjuster>() != null
					|| go.GetComponent<VerticalTabAdjuster>() != null || go.GetComponent<HorizontalChildAdjuster>() != null
					|| go.name.EndsWith("Manager") || go.name.EndsWith("LeftB") || go.name.EndsWith("RightB"))
					go.GetComponent<BoxCollider>().enabled = false;
			}

			// the popup: GameManager.showPopUp fills popUpBox/txt and the buttons' txt
			Build.PopUp(ui);
			// the achievement popup (AchievementStatus): name, desc, multi
			GameObject achievePop = Build.Obj("achievePopUpBg", null, 0, 2.2f, 6f);
			foreach (string t in new[] { "name", "desc", "multi" })
				Build.Text(t, achievePop);

			// common: the page buttons
			foreach (string[] b in new[] {
				new[] { "HomeButton", "HOME" }, new[] { "BikesButton", "BIKES" }, new[] { "UpgradeButton", "UPGRADE" },
				new[] { "JohnCustomButton", "OUTFIT" }, new[] { "BikeCustomButton", "PAINT" }, new[] { "CareerButton", "CAREER" },
				new[] { "StoreButton", "STORE" }, new[] { "OptionsButton", "OPTIONS" }, new[] { "leaderCommonButton", "LEADERS" },
				new[] { "statsCommonButton", "STATS" }, new[] { "achieveCommonButton", "ACHIEVEMENTS" },
				new[] { "creditsCommonButton", "CREDITS" } })
				Label(ui, b[0], b[1]);

			// home
			Label(ui, "quickRaceButton", "QUICK RACE");
			Label(ui, "leaderHomeButton", "LEADERBOARD");
			Label(ui, "statsHomeButton", "STATS");
			Money(ui, "Home");
			Bars(ui, "Home");

			// bikes: one picture per bike (shown for the tab at the measure); buy and sell show the price
			foreach (string bike in InterfacePrefabs.Bikes)
				Label(ui, bike + "Image", bike.ToUpper());
			Money(ui, "Bikes");
			Bars(ui, "Bike");
			Label(ui, "bButtonBike", "BUY");
			Build.Text("Price", ui["bButtonBike"]);
			Label(ui, "sButtonBike", "SELL");
			Build.Text("Price", ui["sButtonBike"]);
			Label(ui, "eButtonBike", "SELECT");

			// upgrade: a picture per part; the buttons of a level
			foreach (string part in new[] { "engine", "turbo", "trans", "ecu", "nitro", "wheels", "frame" })
				Label(ui, part + "Image", part.ToUpper());
			Label(ui, "leftButton", "<");
			Label(ui, "rightButton", ">");
			Label(ui, "bButtonUpgrade", "BUY");
			Build.Text("Price", ui["bButtonUpgrade"]);
			Label(ui, "eButtonUpgrade", "EQUIP");
			Label(ui, "iButtonUpgrade", "INSTALLED");
			Label(ui, "lButtonUpgrade", "LOCKED");
			Money(ui, "Upgrade");
			Bars(ui, "Upgrade");

			// stats: the two panels (a child per stat, its "value" text ends with the unit)
			Panel(ui["overviewStats"], "tSpeed#km/h,tBikes#bikes,tDist#m,tCash#$,fHalf#s,fQuad#s,fOct#s,tRaces#races,tVict#wins");
			Panel(ui["bikeStats"], "tLevel#level,tSpeed#km/h,fHalf#s,fQuad#s,fOct#s,tDist#m,tVict#wins");

			// options: the switches show their state on themselves (OptionsManager activates the root only)
			foreach (string s in new[] { "sfx", "music", "shake", "vibrate" })
			{
				ui[s + "Off"].AddComponent<TextMesh>().text = s.ToUpper() + " OFF";
				ui[s + "On"].AddComponent<TextMesh>().text = s.ToUpper() + " ON";
			}
			Label(ui, "achieveButton", "ACHIEVEMENTS");
			Label(ui, "creditsButton", "CREDITS");
			Label(ui, "shareButton", "SHARE");
			Label(ui, "tweetButton", "TWEET");
			Label(ui, "moreButton", "MORE GAMES");

			// store
			for (int i = 1; i <= 4; i++)
				Label(ui, "coinPack" + i, "COIN PACK " + i);

			// credits: the page's manager is the scrolling text
			ui["CreditsManager"].AddComponent<TextMesh>().text = "CREDITS\nGame design, code and art by the studio team\nThanks for playing!";
			ui["CreditsManager"].AddComponent<Credits>();
			Build.Text("scroll", ui["CreditsManager"]).AddComponent<ScrollText>();

			// leaderboard: ten rows and the player's rank
			for (int i = 1; i <= 10; i++)
			{
				Build.Text("name", ui["leaderRow" + i], "---");
				Build.Text("score", ui["leaderRow" + i], "0");
			}
			Build.Text("score", ui["yourRank"]);

			// achievements: achieve1..13 in the order of the achievement pref, each with its lock
			string[] achievements = {
				"FIRST WIN#Win a race", "QUICK LEARNER#Finish the tutorial", "HARDCORE#Buy 10 upgrades",
				"WIN STREAK#Win 5 races in a row", "SHIFT EXPERT#Make 10 perfect shifts", "LOOKING GOOD#Buy 5 outfit items",
				"CHAMPION#Finish every career stage", "DAZZLER#Make 5 perfect shifts in a row", "RACE MASTER#Finish 100 quick races",
				"UPGRADE SPREE#Buy 30 upgrades", "HALFWAY#Reach career stage 6", "BIKE LOVER#Own 5 bikes",
				"BIKE ENTHUSIAST#Own 11 bikes" };
			for (int i = 1; i <= 13; i++)
			{
				GameObject a = ui["achieve" + i];
				string[] nd = achievements[i - 1].Split('#');
				Build.Text("name", a, nd[0]);
				Build.Text("desc", a, nd[1]);
				Build.Text("lock", a, "LOCKED");
				a.AddComponent<AchievementLock>();
			}

			// outfit: buy (Race and Price texts) and in use
			Build.Text("Race", ui["bButtonJCustom"], "BUY");
			Build.Text("Price", ui["bButtonJCustom"]);
			Label(ui, "eButtonJCustom", "IN USE");
			Money(ui, "JCustom");

			// paint
			Money(ui, "BCustom");

			// career: the race buttons (the stage is the tab at the strip's measure); the stage tabs are
			// grouped "city": AdjustToScreen places them (after PlaceAccordingToResolution, which the strip
			// turns off before cloning) and parents them, and each clone, to hScrollCity
			for (int i = 1; i <= 10; i++)
			{
				Label(ui, "race" + i, "RACE " + i);
				Label(ui, "stage" + i, "STAGE " + i);
				ui["stage" + i].transform.parent = null;
				AdjustToScreen place = ui["stage" + i].AddComponent<AdjustToScreen>();
				place.alignXY = true;
				place.alignWH = true;
			}
		}

		static void Label(Dictionary<string, GameObject> ui, string name, string text)
		{
			Build.Text("txt", ui[name], text);
		}

		static void Money(Dictionary<string, GameObject> ui, string page)
		{
			Build.Text("money", ui["playerMoney" + page]);
		}

		// powerBar<page>, weightBar<page>, gripBar<page>: BarStats scaling its three segments
		static void Bars(Dictionary<string, GameObject> ui, string page)
		{
			foreach (string b in new[] { "power", "weight", "grip" })
			{
				GameObject bar = ui[b + "Bar" + page];
				BarStats stats = bar.AddComponent<BarStats>();
				stats.statCurrent = Build.Obj("statCurrent", bar).transform;
				stats.statWillBe = Build.Obj("statWillBe", bar).transform;
				stats.statWillBeD = Build.Obj("statWillBeD", bar).transform;
				bar.AddComponent<TextMesh>();
				bar.AddComponent<BarText>().label = b;
			}
		}

		// "stat#unit,...": a child per stat with its "value" text
		static void Panel(GameObject panel, string stats)
		{
			foreach (string s in stats.Split(','))
			{
				string[] su = s.Split('#');
				Build.Text("value", Build.Obj(su[0], panel), "0 " + su[1]);
			}
		}
	}

	// The screen's picture of the credits' scroll, as text: the height the text has reached.
	public class ScrollText : MonoBehaviour
	{
		void LateUpdate()
		{
			GetComponent<TextMesh>().text = "at y " + Mathf.RoundToInt(transform.parent.position.y);
		}
	}

	// The screen's picture of a BarStats bar, as text: its share of the maximum now, and after the
	// previewed change when there is one ("power 27% -> 30%").
	public class BarText : MonoBehaviour
	{
		public string label;

		void Update()
		{
			BarStats bar = GetComponent<BarStats>();
			float now = bar.statWillBeD.localScale.x > 0 ? bar.statWillBeD.localScale.x : bar.statCurrent.localScale.x;
			float after = bar.statWillBe.localScale.x > 0 ? bar.statWillBe.localScale.x : bar.statCurrent.localScale.x;
			string text = label + " " + Mathf.RoundToInt(now * 100) + "%";
			if (Mathf.RoundToInt(after * 100) != Mathf.RoundToInt(now * 100))
				text += " -> " + Mathf.RoundToInt(after * 100) + "%";
			GetComponent<TextMesh>().text = text;
		}
	}
}
