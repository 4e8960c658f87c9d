namespace Host
{
	// Registers every scene and prefab builder with the engine stand-in.
	public static class Scenes
	{
		public static void RegisterAll()
		{
			LogoScene.Register();
			LoginScene.Register();
			LoadingScene.Register();
			InterfaceScene.Register();
			GameplayScene.Register();
			MainPreviewScene.Register();
		}
	}
}
