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
			Host.Build.Info(Host.Build.Obj("GameInfo"), "login");
			Host.Build.Obj("InputManager").AddComponent<InputManager>();

			var layout = Host.Build.Layout("login");
			Host.Build.PopUp(layout);
			Host.Build.Text("txt", layout["guestButton"], "PLAY AS GUEST");
			Host.Build.Text("txt", layout["fbButton"], "LOGIN WITH FACEBOOK");
			layout["LoginManager"].GetComponent<LoginManager>().APP_ID = "YOUR_FACEBOOK_APP_ID";

			Host.Build.Obj("Flurry").AddComponent<Flurry>().ANDROID_key = "YOUR_FLURRY_ANDROID_KEY";
			Host.Build.PromoAd();
			// FacebookLogin's OnGUI button is drawn at (50, 50, 100, 100); its object sits under the button's
			// middle so that "tap FacebookLogin" presses it (GUI y runs from the top)
			Vector3 at = cam.ScreenToWorldPoint(new Vector3(100, Screen.height - 100, 10));
			Host.Build.Obj("FacebookLogin", null, at.x, at.y, at.z).AddComponent<FacebookLogin>();
		}
	}
}
