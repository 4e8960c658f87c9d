using UnityEngine;

namespace Host
{
	// The first scene: LogoPage fades the logo in and out over black, then loads login.
	public static class LogoScene
	{
		public static void Register()
		{
			Engine.RegisterScene("logo", Make);
		}

		static void Make()
		{
			Host.Build.MainCamera();
			Host.Build.Obj("LogoPage").AddComponent<LogoPage>();
		}
	}
}
