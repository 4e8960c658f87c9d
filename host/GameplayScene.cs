using UnityEngine;

namespace Host
{
	// "GAMEPLAY": the race. Objects are made in Unity's script execution order for this scene: IGameInfo
	// first (IGameManager's Awake reads it), the riders before GAMEWORLD's Tutorial and before
	// IGameManager (a career race's track length comes from AiPlayer's Start), then the rest. The HUD
	// hangs in front of its own camera, far from the track so the main camera's rays never reach it;
	// the fade and the game-over screen ride in front of the main camera, whose rays GameOverStat casts.
	// Touch targets: accelerator, shift, nitro (HUD), continue, replay (game-over screen).
	public static class GameplayScene
	{
		public static void Register()
		{
			Engine.RegisterScene("GAMEPLAY", Make);
			GameplayPrefabs.Register();
		}

		static Texture Tex(string name)
		{
			Texture2D t = new Texture2D(4, 4);
			t.name = name;
			return t;
		}

		static GameObject Shown(string name, GameObject parent, float x, float y, float z, float size)
		{
			GameObject go = Build.Mesh(name, parent, x, y, z);
			go.transform.localScale = new Vector3(size, size, 0.05f);
			return go;
		}

		// a HUD or game-over button: a renderer and a box that the rays hit, on its layer
		static GameObject Button(string name, GameObject parent, float x, float y, float z, float size, int layer)
		{
			GameObject go = Shown(name, parent, x, y, z, size);
			go.AddComponent<BoxCollider>();
			go.layer = layer;
			return go;
		}

		static void Make()
		{
			Build.Obj("IGameInfo").AddComponent<IGameInfo>();

			// the main camera: the intro shots, then the dynamic camera, and the win fly-by
			GameObject cam = Build.MainCamera(2f, 1.5f, -4f);
			cam.AddComponent<StartCameraAnimation>();
			cam.AddComponent<Dynamic_Camera>().enabled = false;
			EndCameraAnimation end = cam.AddComponent<EndCameraAnimation>();
			end.enabled = false;

			// the black fade in front of the camera (FadeIn during the intro, Fadeout at the end)
			GameObject fadeout = Shown("fadeout", cam, 0, 0, 0.5f, 2f);
			fadeout.AddComponent<FadeIn>();
			fadeout.AddComponent<Fadeout>().enabled = false;

			GameObject tm = Build.Obj("JohnTextureManager");
			tm.AddComponent<JohnTextureManager>();
			tm.AddComponent<Helmet>();
			tm.AddComponent<JohnBikeCustomManager>();

			// John's bike and rider are loaded by JohnPlayer at its start; the win fly-by goes round
			// John's face through node1..node5, which ride with him
			GameObject john = Build.Obj("JohnPlayer");
			john.AddComponent<JohnPlayer>();
			end.johnface = Build.Obj("johnface", john, 0, 1.5f, 0).transform;
			end.leftside = Build.Obj("leftside", john, -2.5f, 1.5f, 0).transform;
			end.node1 = Build.Obj("node1", john, -2.5f, 1.5f, 2f).transform;
			end.node2 = Build.Obj("node2", john, -2.5f, 1.2f, -1f).transform;
			end.node3 = Build.Obj("node3", john, 0, 1.5f, -2.5f).transform;
			end.node4 = Build.Obj("node4", john, 2f, 1.6f, -1f).transform;
			end.node5 = Build.Obj("node5", john, 2f, 1.6f, 2f).transform;

			GameObject ai = Build.Obj("AiPlayer", null, 2.5f, 0, 0);
			ai.AddComponent<AiPlayer>()._prefabPlayer = Resources.Load("Gameplay/AiRider") as GameObject;

			// the HUD in front of the HUD camera: accelerator (layer 8), shift (9), nitro (10); the HUD starts in
			// view (hud_pos1), so a paused tutorial's accelerator can be reached, and drops out of view to hud_pos2
			// past the win line; made before GAMEWORLD, so that its lights show the frame the tutorial pauses at a
			// green zone
			GameObject hudPos1 = Build.Obj("hud_pos1", null, 0, 5000f, 3f);
			GameObject hudPos2 = Build.Obj("hud_pos2", null, 0, 5000f - 4f, 3f);
			GameObject hudRoot = Build.Obj("HUD", null, 0, 5000f, 3f);
			Hud hud = hudRoot.AddComponent<Hud>();
			hud.hud_pos1 = hudPos1.transform;
			hud.hud_pos2 = hudPos2.transform;
			hud.accelerator = Button("accelerator", hudRoot, 1.7f, -1.1f, 0, 0.6f, 8);
			hud.shift = Button("shift", hudRoot, 1.7f, -0.3f, 0, 0.5f, 9);
			hud.nos = Button("nitro", hudRoot, -1.7f, -1.1f, 0, 0.5f, 10);
			hud.meter = Shown("meter", hudRoot, 0, -1.1f, 0.05f, 0.8f);
			hud.niddle = Shown("niddle", hudRoot, 0, -1.1f, 0.02f, 0.4f);
			hud.shift_light1 = Shown("shift_light1", hudRoot, -0.6f, 1.4f, 0, 0.2f);
			hud.shift_light2 = Shown("shift_light2", hudRoot, -0.2f, 1.4f, 0, 0.2f);
			hud.shift_light3 = Shown("shift_light3", hudRoot, 0.2f, 1.4f, 0, 0.2f);
			hud.shift_light4 = Shown("shift_light4", hudRoot, 0.6f, 1.4f, 0, 0.2f);
			hud._gearText = Build.Text("gear", hudRoot, "N").GetComponent<TextMesh>();
			hud._gearText.transform.localPosition = new Vector3(0, -0.8f, 0);
			hud._speedText = Build.Text("speed", hudRoot, "0").GetComponent<TextMesh>();
			hud._speedText.transform.localPosition = new Vector3(0, -1.4f, 0);
			hud._timeText = Build.Text("time", hudRoot, "0").GetComponent<TextMesh>();
			hud._timeText.transform.localPosition = new Vector3(-1.7f, 1.4f, 0);
			hud.shifttextmesh = Build.Text("shifttext", hudRoot).GetComponent<TextMesh>();
			hud.shifttextmesh.transform.localPosition = new Vector3(0, -2f, 0);
			hud.shifttextposition = Build.Obj("shifttextposition", hudRoot, 0, 0.8f, 0).transform;
			hud.shift_button = new[] { Tex("shift"), Tex("shift_pressed") };
			hud.nos_button = new[] { Tex("nitro_off"), Tex("nitro_ready"), Tex("nitro_on") };
			hud.light1 = Tex("light1");
			hud.light2 = Tex("light2");
			hud.light3 = Tex("light3");
			hud.light4 = Tex("light4_perfect");
			hud.light4a = Tex("light4_late");
			hud.alpha = Tex("alpha");
			hud.meter_11 = Tex("meter_11");
			hud.meter_12 = Tex("meter_12");
			hud.meter_14 = Tex("meter_14");
			hud.meter_16 = Tex("meter_16");
			hud.meter_18 = Tex("meter_18");

			// the track: GAMEWORLD holds the scenery picked at the start, and the tutorial; made after the riders,
			// so that the AI rider's Update sees John reach IDLE before the tutorial pauses there
			GameObject world = Build.Obj("GAMEWORLD");
			world.AddComponent<Tutorial>().enabled = false;
			Build.Obj("START_LINE", world);
			Build.Obj("WIN_LINE", world, 0, 0, 1200);
			Build.Obj("Stone_01", world, 0, 0, 5).AddComponent<ParticleEmitter>().emit = false;

			GameObject manager = Build.Obj("IGameManager");
			IGameManager gm = manager.AddComponent<IGameManager>();
			gm._environment[0] = Resources.Load("Gameplay/Scenery1") as GameObject;
			gm._environment[1] = Resources.Load("Gameplay/Scenery2") as GameObject;
			gm._fadeout = fadeout;

			// the HUD camera, whose rays IInputManager casts at the HUD
			GameObject hudCam = Build.Obj("HUD Camera", null, 0, 5000f, 0);
			hudCam.AddComponent<Camera>();
			Build.Obj("IInputManager").AddComponent<IInputManager>().hudcamera = hudCam.GetComponent<Camera>();

			// the start lights beside the start line
			GameObject treeObj = Build.Obj("RaceTree", null, -3f, 0, 8f);
			RaceTree tree = treeObj.AddComponent<RaceTree>();
			tree.yellow = new[] { Tex("yellow_off"), Tex("yellow_on") };
			tree.green = new[] { Tex("green_off"), Tex("green_on") };
			tree.red = new[] { Tex("red_off"), Tex("red_on") };
			tree.light_1 = Shown("light_1", treeObj, -0.3f, 3f, 0, 0.3f);
			tree.light_2 = Shown("light_2", treeObj, 0.3f, 3f, 0, 0.3f);
			tree.light_3 = Shown("light_3", treeObj, 0, 2.6f, 0, 0.3f);
			tree.light_4 = Shown("light_4", treeObj, 0, 2.2f, 0, 0.3f);
			tree.light_5 = Shown("light_5", treeObj, 0, 1.8f, 0, 0.3f);
			tree.light_6 = Shown("light_6", treeObj, 0, 1.4f, 0, 0.3f);
			tree.light_7 = Shown("light_7", treeObj, 0, 1.0f, 0, 0.3f);

			Build.Obj("Timer").AddComponent<Timer>();

			// the sounds, each its own source (the engine loops)
			GameObject sfxObj = Build.Obj("SFXManager");
			SFXManager sfx = sfxObj.AddComponent<SFXManager>();
			sfx.Engine = Sound(sfxObj, "engine");
			sfx.burnout = Sound(sfxObj, "burnout");
			sfx.tree = Sound(sfxObj, "tree");
			sfx.tree1 = Sound(sfxObj, "tree1");
			sfx.gear = Sound(sfxObj, "gear");
			sfx.nitro = Sound(sfxObj, "nitro");
			sfx.brake = Sound(sfxObj, "brake");
			sfx.button = Sound(sfxObj, "button");
			sfx.win = Sound(sfxObj, "win");

			Build.Obj("GameStats").AddComponent<GameStats>();

			// the game-over screen in front of the main camera, shown by Fadeout at the end
			GameObject over = Build.Obj("GameOver", cam, 0, 0, 2.5f);
			gm._gameover = over;
			GameOverStat stat = over.AddComponent<GameOverStat>();
			stat.win_loss = Build.Text("win_loss", over).GetComponent<TextMesh>();
			stat.player_timer = Build.Text("player_timer", over).GetComponent<TextMesh>();
			stat.player_top_speed = Build.Text("player_top_speed", over).GetComponent<TextMesh>();
			stat.player_top_speed_100 = Build.Text("player_time_to_100", over).GetComponent<TextMesh>();
			stat.AI_timer = Build.Text("AI_timer", over).GetComponent<TextMesh>();
			stat.AI_top_speed = Build.Text("AI_top_speed", over).GetComponent<TextMesh>();
			stat.AI_top_speed_100 = Build.Text("AI_time_to_100", over).GetComponent<TextMesh>();
			stat.win_prize = Build.Text("win_prize", over).GetComponent<TextMesh>();
			stat.Bonus_prize = Build.Text("bonus_prize", over).GetComponent<TextMesh>();
			stat.total = Build.Text("total", over).GetComponent<TextMesh>();
			stat.continue_plane = Button("continue", over, 0.8f, -0.9f, 0, 0.4f, 11);
			stat.Replay_plane = Button("replay", over, -0.8f, -0.9f, 0, 0.4f, 12);
			stat.playerbike = Build.Obj("playerbike", over, -0.8f, 0.3f, 0.5f);
			stat.aibike = Build.Obj("aibike", over, 0.8f, 0.3f, 0.5f);
			stat.continue_button = new[] { (Texture2D)Tex("continue"), (Texture2D)Tex("continue_pressed") };
			stat.Replay_button = new[] { (Texture2D)Tex("replay"), (Texture2D)Tex("replay_pressed") };
			GameObject stamp = Shown("stamp", over, 0, 0.6f, 0, 0.5f);
			stamp.AddComponent<Stampeffect>().signature = Shown("signature", over, 0, -0.4f, 0, 0.4f);
			over.SetActiveRecursively(false);
		}

		static AudioSource Sound(GameObject parent, string clip)
		{
			AudioSource s = Build.Obj(clip + "_sound", parent).AddComponent<AudioSource>();
			s.clipName = clip;
			return s;
		}
	}
}
