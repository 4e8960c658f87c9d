using UnityEngine;

namespace Host
{
	// "loading": LoadLevel shows one tip on its Tip text and loads the scene named by the goTo pref.
	public static class LoadingScene
	{
		public static void Register()
		{
			Engine.RegisterScene("loading", Make);
		}

		static void Make()
		{
			Host.Build.MainCamera();
			GameObject tip = Host.Build.Text("Tip", null);
			tip.transform.position = new Vector3(0, -2, 10);
			Host.Build.Obj("LoadLevel").AddComponent<LoadLevel>().Tip = tip.GetComponent<TextMesh>();
		}
	}
}
