using UnityEngine;

namespace Host
{
	// "login": GameInfo reads the login layout; LoginManager handles the Facebook and guest buttons
	// and the popUP (popUpBox/txt, yesButton/txt, noButton/txt, okButton/txt); Flurry, the promo ad and the
	// FacebookLogin button.
	public static class LoginScene
	{
		public static void Register()
		{
			Engine.RegisterScene("login", Make);
		}

		static void Make()
		{
			Camera cam = Host.Build.MainCamera().GetComponent<Camera>();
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

			Host.Build.Obj("Flurry").AddComponent<Flurry>().ANDROID_key = "YOUR_FLURRY_ANDROID_KEY";
			PromoAd();
			// FacebookLogin's OnGUI button is drawn at (50, 50, 100, 100); its object sits under the button's
			// middle so that "tap FacebookLogin" presses it (GUI y runs from the top)
			Vector3 at = cam.ScreenToWorldPoint(new Vector3(100, Screen.height - 100, 10));
			Host.Build.Obj("FacebookLogin", null, at.x, at.y, at.z).AddComponent<FacebookLogin>();
		}

		// the promo: its buttons' pictures ("try now", "no thanks") are inspector values
		public static CrossPromotionalAd PromoAd()
		{
			CrossPromotionalAd ad = Host.Build.Obj("CrossPromotionalAd").AddComponent<CrossPromotionalAd>();
			ad.tryNow = new Texture2D(200, 90) { name = "tryNow" };
			ad.noThanks = new Texture2D(200, 90) { name = "noThanks" };
			return ad;
		}
	}
}
