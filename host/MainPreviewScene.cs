using UnityEngine;

namespace Host
{
	// "preview": Main.cs's body-part preview. A rider with two variants of each part (top-1/top-2...)
	// and one touch box per part (top, face, pants, hair, shoes) in front of the camera; pressing a
	// box shows that part's second variant until the release.
	public static class MainPreviewScene
	{
		static readonly string[] Parts = { "hair", "face", "top", "pants", "shoes" };

		public static void Register()
		{
			Engine.RegisterScene("preview", Make);
		}

		static void Make()
		{
			Build.MainCamera(0, 1f, -4f);
			GameObject rider = Build.Obj("male");
			rider.AddComponent<Animation>().AddClip("idle1", 2f);
			for (int i = 0; i < Parts.Length; i++)
			{
				// head to feet, one above the other
				float y = 1.8f - i * 0.4f;
				Build.Obj(Parts[i] + "-1", rider, 0, y, 0).AddComponent<SkinnedMeshRenderer>();
				Build.Obj(Parts[i] + "-2", rider, 0, y, 0).AddComponent<SkinnedMeshRenderer>();
				GameObject box = Build.Obj(Parts[i], rider, 0, y, -0.2f);
				box.transform.localScale = new Vector3(0.6f, 0.35f, 0.1f);
				box.AddComponent<BoxCollider>();
			}
			rider.AddComponent<Main>();
			rider.AddComponent<TextMesh>();
			rider.AddComponent<PartsText>();
		}
	}

	// The screen's picture of the preview, as text: the texture of each part that shows.
	public class PartsText : MonoBehaviour
	{
		void Update()
		{
			string text = "showing:";
			for (int i = 0; i < transform.GetChildCount(); i++)
			{
				GameObject part = transform.GetChild(i).gameObject;
				if (part.active && part.renderer != null)
					text += " " + part.renderer.material.mainTexture.name;
			}
			GetComponent<TextMesh>().text = text;
		}
	}
}
