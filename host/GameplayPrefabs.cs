using UnityEngine;

namespace Host
{
	// The race's prefabs, by the paths the scripts load them from: the rider John/JOHN1, the bikes
	// IBikes/<bike>B and AI_Bikes/<bike>B, the dust and nitro effects, and the inspector-only ones
	// (the AI rider and the two sceneries), registered under Gameplay/ for the scene to reference.
	public static class GameplayPrefabs
	{
		// the clips the scripts ask the bikes, the riders and the helmet for (JohnPlayer and AiPlayer
		// Install_Animations_*)
		static readonly string[] BikeClips = {
			"B_Accel", "B_DeAccel", "B_GearShift", "B_HalfWheelie", "B_IdleV01", "B_IdleV02", "B_Loose", "B_Nitro",
			"B_PrelaunchIdle", "B_PrelaunchIdle02", "B_PrelaunchWearHelmet", "B_Remove+win", "B_StartIdle", "B_StartJerk",
			"B_Stoppie", "B_Wheelie", "B_burnout",
			"B_RL_Acceleration", "B_RL_Burnout", "B_RL_Deceleration", "B_RL_GearShift", "B_RL_IdleV01", "B_RL_IdleV02",
			"B_RL_Nitro", "B_RL_PrelaunchIdle01", "B_RL_PrelaunchIdle02", "B_RL_StartIdle", "B_RL_StartJerk",
			"B_RL_prelaunch+WearHelmet", "B_RL_removeHelmet+Win",
			"B_RS_Acceleration", "B_RS_Burnout", "B_RS_Deceleration", "B_RS_GearShift", "B_RS_Idle01", "B_RS_Idle02",
			"B_RS_IdleV01", "B_RS_Nitro", "B_RS_PrelaunchIdle01", "B_RS_PrelaunchIdle02", "B_RS_StartIdle", "B_RS_StartJerk",
			"B_RS_prelaunch+WearHelmet", "B_RS_removeHelmet+Win",
			"B_R_Accel", "B_R_Burnout", "B_R_Deaccel", "B_R_GearShift", "B_R_IdleV01", "B_R_IdleV02", "B_R_Nitro",
			"B_R_PrelaunchIdle01", "B_R_PrelaunchIdle02", "B_R_StartIdle", "B_R_StartJerk", "B_R_Stop",
			"B_R_prelaunch+WearHelmet", "B_R_removeHelmet+Win",
			"B_V_Acceleration", "B_V_Burnout", "B_V_Deceleration", "B_V_GearShift", "B_V_HalfWheelie", "B_V_Idle01",
			"B_V_Idle02", "B_V_Loose", "B_V_Nitro", "B_V_PrelaunchIdle02", "B_V_PrelaunchIlde01", "B_V_PrelaunchWearHelmet",
			"B_V_RemoveHelmet+Win", "B_V_StartIdle", "B_V_StartJerk", "B_V_Stoppie", "B_V_Wheelie" };

		static readonly string[] JohnClips = {
			"C_Accel", "C_GearShift", "C_HalfWheelie", "C_IdleV01", "C_IdleV02", "C_Loose", "C_Nitro", "C_PrelaunchIdle",
			"C_PrelaunchIdle02", "C_PrelaunchWearHelmet", "C_Remove+win", "C_StartIdle", "C_StartJerk", "C_Stoppie",
			"C_Wheelie", "C_burnout", "B_DeAccel",
			"C_R_Accel", "C_R_Burnout", "C_R_Deaccel", "C_R_GearShift", "C_R_IdleV01", "C_R_IdleV02", "C_R_Nitro",
			"C_R_PrelaunchIdle01", "C_R_PrelaunchIdle02", "C_R_StartIdle", "C_R_StartJerk", "C_R_Stop", "C_R_loose",
			"C_R_prelaunch+WearHelmet", "C_R_removeHelmet+Win" };

		static readonly string[] HelmetClips = {
			"Default", "H_R_default", "H_PrelaunchIdle02", "H_PrelaunchWearHelmet", "H_Remove+win",
			"H_R_PrelaunchIdle02", "H_R_prelaunch+WearHelmet", "H_R_removeHelmet+Win" };

		static readonly string[] AiClips = {
			"AI_R_C_Acceleration", "AI_R_C_StartIdle", "AI_R_C_Winning", "AI_R_C_prelaunch01",
			"C_B1_A01", "C_B1_A02", "C_B1_A03", "C_B1_A04", "C_B1_A05", "C_B1_A06",
			"C_B1_A13", "C_B1_A14", "C_B2_A02", "C_B2_A03", "C_B2_A14" };

		// the outfit meshes JohnTextureManager.getchild_obj dresses; the _obj ones carry their
		// renderers on two children
		static readonly string[] OutfitMeshes = {
			"armPadMesh_obj", "shadesMesh", "glovesMesh_obj", "helmetMesh", "jacketMesh", "kneePadMesh_obj",
			"pantsMesh", "shirtMesh", "shoesMesh_obj", "watchMesh" };

		public static void Register()
		{
			Engine.RegisterPrefab("John/JOHN1", John);
			for (int i = 1; i <= 11; i++)
			{
				string bike = "bike" + i;
				Engine.RegisterPrefab("IBikes/" + bike + "B", delegate { return Bike(bike + "B", bike == "bike9"); });
				Engine.RegisterPrefab("AI_Bikes/" + bike + "B", delegate { return Bike(bike + "B", bike == "bike9"); });
			}
			Engine.RegisterPrefab("Particles/dust_001", delegate
			{
				// JohnPlayer turns the emitter and its first child's on and off together
				GameObject dust = Build.Obj("dust_001");
				dust.AddComponent<ParticleEmitter>().emit = false;
				Build.Obj("smoke", dust).AddComponent<ParticleEmitter>().emit = false;
				return dust;
			});
			Engine.RegisterPrefab("Particles/Fire_Pup", delegate
			{
				GameObject fire = Build.Obj("Fire_Pup");
				fire.AddComponent<ParticleEmitter>().emit = false;
				return fire;
			});
			Engine.RegisterPrefab("Gameplay/AiRider", AiRider);
			Engine.RegisterPrefab("Gameplay/Scenery1", delegate { return Build.Obj("Scenery1"); });
			Engine.RegisterPrefab("Gameplay/Scenery2", delegate { return Build.Obj("Scenery2"); });
		}

		// how long a clip plays here, and whether it loops, by what it shows
		public static void AddClips(Animation anim, string[] clips)
		{
			foreach (string c in clips)
			{
				string l = c.ToLowerInvariant();
				float length = 1f;
				WrapMode mode = WrapMode.Once;
				if (l.Contains("burnout"))
					length = 3f;
				else if (l.Contains("wearhelmet"))
					length = 2f;
				else if (l.Contains("prelaunchidle") || l.Contains("prelaunchilde") || l.Contains("prelaunch01"))
					length = 1.5f;
				else if (l.Contains("gearshift") || l.Contains("_a03"))
					length = 0.5f;
				else if (l.Contains("wheelie") || l.Contains("_a13"))
					length = 1.5f;
				else if (l.Contains("win") || l.Contains("loose") || l.Contains("stop"))
					length = 3f;
				else if ((l.Contains("accel") && !l.Contains("deaccel")) || l.Contains("default") || l.Contains("startidle"))
					mode = WrapMode.Loop;
				anim.AddClip(c, length, mode);
			}
		}

		// John: the outfit group before the worn helmet, which takes the outfit helmet's texture
		static GameObject John()
		{
			GameObject john = Build.Obj("JOHN1");
			AddClips(john.AddComponent<Animation>(), JohnClips);
			GameObject outfit = Build.Obj("Customisation_Grp", john);
			foreach (string mesh in OutfitMeshes)
			{
				if (mesh.EndsWith("_obj"))
				{
					GameObject group = Build.Obj(mesh, outfit);
					Build.Mesh(mesh.Replace("Mesh_obj", "_L"), group);
					Build.Mesh(mesh.Replace("Mesh_obj", "_R"), group);
				}
				else if (mesh == "helmetMesh")
					Build.Obj(mesh, outfit).AddComponent<SkinnedMeshRenderer>();
				else
					Build.Mesh(mesh, outfit);
			}
			GameObject helmet = Build.Mesh("Helmet_base_wear", john);
			AddClips(helmet.AddComponent<Animation>(), HelmetClips);
			return john;
		}

		// A bike: mesh/{backwheel/dust, body, frontwheel/dust1, silencer/nitro} in the child order
		// JohnBikeCustomManager counts on; bike9 hangs its parts from its body's bones instead.
		static GameObject Bike(string name, bool bones)
		{
			GameObject bike = Build.Obj(name);
			AddClips(bike.AddComponent<Animation>(), BikeClips);
			if (bones)
			{
				GameObject body = Build.Mesh("body", bike);
				GameObject ball = Build.Obj("FT_wheel_Ball", Build.Obj("ft_wheel_suspention", Build.Obj("handle", body, 0, 0.6f, 0.6f)), 0, -0.5f, 0.2f);
				ball.AddComponent<WheelsRotation>();
				Build.Obj("dust1", ball);
				GameObject back = Build.Obj("bk_suspention", Build.Obj("bk_handle", body, 0, 0.3f, -0.4f));
				Build.Obj("BK_wheel_Ball", back, 0, -0.2f, -0.4f).AddComponent<WheelsRotation1>();
				Build.Obj("nitro", back, 0, 0.1f, -0.3f);
				Build.Obj("dust", bike, 0, 0, -0.8f);
				return bike;
			}
			GameObject mesh = Build.Obj("mesh", bike);
			GameObject backwheel = Build.Mesh("backwheel", mesh, 0, 0.3f, -0.7f);
			backwheel.AddComponent<WheelsRotation1>();
			Build.Obj("dust", backwheel);
			Build.Mesh("body", mesh, 0, 0.6f, 0);
			GameObject frontwheel = Build.Mesh("frontwheel", mesh, 0, 0.3f, 0.7f);
			frontwheel.AddComponent<WheelsRotation>();
			Build.Obj("dust1", frontwheel);
			Build.Obj("nitro", Build.Mesh("silencer", mesh, 0.2f, 0.4f, -0.6f));
			return bike;
		}

		// the AI rider: AiPlayer textures Root_J and the helmet at the end of its bone chain
		static GameObject AiRider()
		{
			GameObject rider = Build.Obj("AiRider");
			AddClips(rider.AddComponent<Animation>(), AiClips);
			GameObject bone = Build.Mesh("Root_J", rider);
			foreach (string b in new[] { "Spline_01_J", "Spline_02_J", "Chest_J", "Neck_J" })
				bone = Build.Obj(b, bone);
			Build.Mesh("Helmet_base_wear1", bone);
			return rider;
		}
	}
}
