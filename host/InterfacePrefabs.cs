using UnityEngine;

namespace Host
{
	// The prefabs the menu scripts load with Resources.Load: the riders, the home set, the garage,
	// the showroom, home and paint bikes and the turning camera. Art is a blank placeholder: a
	// MeshRenderer wherever a script sets a material.
	public static class InterfacePrefabs
	{
		// Xml/Bikes and BikesManager's sell search: bike1..bike11
		public static readonly string[] Bikes = {
			"bike1", "bike2", "bike3", "bike4", "bike5", "bike6", "bike7", "bike8", "bike9", "bike10", "bike11" };

		// the texture folders of the wardrobe (Xml/johnWardrobe prices <category><n>)
		public static readonly string[] OutfitCategories = { "helmet", "shirt", "jacket", "pants", "shoes", "gloves", "shades", "extra" };

		public static void Register()
		{
			// the home rider (GameInfo.John): JohnBHandler, a button that lights while pressed
			Engine.RegisterPrefab("UI/Prefab/johny", delegate
			{
				GameObject john = Rider("johny");
				Lit(john, "light", new Vector3(0, 0.9f, 0), new Vector3(0.5f, 1.8f, 0.4f)); // a standing rider, from the feet up
				john.AddComponent<JohnBHandler>();
				return john;
			});
			// the outfit page's rider: JohnScript previews and buys the wardrobe
			Engine.RegisterPrefab("UI/Prefab/johnC", delegate
			{
				GameObject john = Rider("johnC");
				john.AddComponent<JohnScript>();
				return john;
			});
			// the home set, turned by drags (Rotate)
			Engine.RegisterPrefab("UI/Prefab/Home", delegate
			{
				GameObject home = Build.Obj("Home");
				home.AddComponent<Rotate>();
				home.AddComponent<TextMesh>();
				home.AddComponent<TurnText>();
				return home;
			});
			// the garage: BikesManager lights Garage_Main, Pipes and Columns
			Engine.RegisterPrefab("UI/Prefab/Garage", delegate
			{
				GameObject garage = Build.Obj("Garage");
				foreach (string part in new[] { "Garage_Main", "Pipes", "Columns" })
					Build.Mesh(part, garage);
				return garage;
			});
			Engine.RegisterPrefab("UI/Prefab/GarageDisc", delegate { return Build.Obj("GarageDisc"); });
			// the paint page's camera: Mouse turns the target BikeCustomManager gives it
			Engine.RegisterPrefab("UI/Prefab/RotCamera", delegate
			{
				GameObject rot = Build.Obj("RotCamera");
				rot.AddComponent<Mouse>();
				return rot;
			});
			// the paint page's bike: its "body" takes the colour
			Engine.RegisterPrefab("UI/Prefab/Bikes/bike1B", delegate
			{
				GameObject bike = Build.Obj("bike1B");
				Build.Mesh("body", bike);
				bike.AddComponent<TextMesh>();
				bike.AddComponent<PaintText>();
				return bike;
			});
			foreach (string name in Bikes)
			{
				string bikeName = name;
				// the showroom bike (BikesManager)
				Engine.RegisterPrefab("Bikes/" + bikeName, delegate
				{
					GameObject bike = Build.Obj(bikeName);
					Build.Mesh("body", bike).AddComponent<BikeShade>();
					return bike;
				});
				// the home bike: BikeBHandler, a button that lights while pressed
				Engine.RegisterPrefab("BikesHome/" + bikeName + "BH", delegate
				{
					GameObject bike = Build.Obj(bikeName + "BH");
					Build.Mesh("body", bike);
					Lit(bike, "bikeLight", new Vector3(0, 0.5f, 0), new Vector3(0.5f, 1f, 1.8f)); // a bike on its wheels, long along z
					bike.AddComponent<BikeBHandler>();
					return bike;
				});
			}
		}

		// The rider: an idle clip and the wardrobe pieces that the johnWardrobe pref names under
		// Customisation_Grp (helmetMesh is Secondary_Helmet; the *_obj pieces have L and R sides).
		static GameObject Rider(string name)
		{
			GameObject john = Build.Obj(name);
			john.AddComponent<Animation>().AddClip("Idle1", 1f);
			GameObject grp = Build.Obj("Customisation_Grp", john);
			foreach (string piece in new[] { "Secondary_Helmet", "shirtMesh", "jacketMesh", "pantsMesh", "shadesMesh", "watchMesh" })
				Build.Mesh(piece, grp);
			foreach (string piece in new[] { "shoesMesh_obj", "glovesMesh_obj", "armPadMesh_obj", "kneePadMesh_obj" })
			{
				GameObject pair = Build.Obj(piece, grp);
				Build.Mesh("L", pair);
				Build.Mesh("R", pair);
			}
			john.AddComponent<TextMesh>();
			john.AddComponent<WardrobeText>();
			return john;
		}

		// a button that lights while pressed: its light, shown as text while on, and its box
		static void Lit(GameObject go, string light, Vector3 center, Vector3 size)
		{
			Build.Text(light, go, "lit");
			BoxCollider body = go.AddComponent<BoxCollider>();
			body.center = center;
			body.size = size;
		}
	}

	// The screen's picture of a rider, as text: the texture of each piece he wears.
	public class WardrobeText : MonoBehaviour
	{
		void Update()
		{
			string text = "wearing:";
			Transform grp = transform.FindChild("Customisation_Grp");
			for (int i = 0; i < grp.GetChildCount(); i++)
			{
				Transform piece = grp.GetChild(i);
				if (!piece.gameObject.active)
					continue;
				Transform side = piece.FindChild("L");
				Texture tex = (side != null ? side : piece).gameObject.renderer.material.mainTexture;
				text += " " + (tex != null ? tex.name : piece.gameObject.name);
			}
			GetComponent<TextMesh>().text = text;
		}
	}

	// The screen's picture of the paint page's bike, as text: the colour of its body and its turn.
	public class PaintText : MonoBehaviour
	{
		void Update()
		{
			Color c = transform.FindChild("body").gameObject.renderer.material.GetColor("_BikeColor");
			string name = c.r + "," + c.g + "," + c.b;
			if (c.r == 1 && c.g == 0 && c.b == 0) name = "red";
			else if (c.r == 0 && c.g == 0 && c.b == 1) name = "blue";
			else if (c.r == 0 && c.g == 1 && c.b == 0) name = "green";
			else if (c.r == 1 && c.g == 1 && c.b == 1) name = "white";
			GetComponent<TextMesh>().text = "body colour: " + name + ", turned " + Mathf.RoundToInt(transform.eulerAngles.y) + " deg";
		}
	}

	// The screen's picture of the home set, as text: how far it has turned.
	public class TurnText : MonoBehaviour
	{
		void Update()
		{
			GetComponent<TextMesh>().text = "turned " + Mathf.RoundToInt(transform.localEulerAngles.y) + " deg";
		}
	}
}
