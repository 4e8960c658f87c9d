using UnityEngine;

namespace Host
{
	// "login": GameInfo reads the login layout; LoginManager handles the Facebook and guest buttons
	// and the popUP (popUpBox/txt, yesButton/txt, noButton/txt, okButton/txt).
	public static class LoginScene
	{
		public static void Register()
		{
			Engine.RegisterScene("login", Make);
		}

		static void Make()
		{
			Host.Build.MainCamera();
			GameInfo info = Host.Build.Obj("GameInfo").AddComponent<GameInfo>();
			info.fileName = "login";
			info.readXML = true;
			info.targetWidth = GameInfo.MAX_WIDTH;
			info.targetHeight = GameInfo.MAX_HEIGHT;
			Host.Build.Obj("InputManager").AddComponent<InputManager>();

			var layout = Host.Build.Layout("login");
			GameObject popUP = Host.Build.Obj("popUP");
			foreach (string part in new[] { "popUpBox", "yesButton", "noButton", "okButton" })
			{
				layout[part].transform.parent = popUP.transform;
				Host.Build.Text("txt", layout[part]);
			}
			Host.Build.Text("txt", layout["guestButton"], "PLAY AS GUEST");
			Host.Build.Text("txt", layout["fbButton"], "LOGIN WITH FACEBOOK");

			Host.Build.Obj("Flurry").AddComponent<Flurry>();
			Host.Build.Obj("CrossPromotionalAd").AddComponent<CrossPromotionalAd>();
		}
	}
}
