using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

namespace Host
{
	// Helpers the scene builders share: plain objects, art placeholders, texts, the main camera, the layout
	// objects and what the login and menu scenes both have (GameInfo, the popup, the promo ad).
	public static class Build
	{
		public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		public static GameObject Text(string name, GameObject parent, string text = "")
		{
			GameObject go = Obj(name, parent);
			go.AddComponent<TextMesh>().text = text;
			return go;
		}

		// a placeholder piece of art: an object with a renderer for the scripts to set a material on
		public static GameObject Mesh(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
		{
			GameObject go = Obj(name, parent, x, y, z);
			go.AddComponent<MeshRenderer>();
			return go;
		}

		public static GameObject MainCamera(float x = 0, float y = 0, float z = 0)
		{
			GameObject go = Obj("Main Camera", null, x, y, z);
			go.tag = "MainCamera";
			go.AddComponent<Camera>();
			return go;
		}

		// GameInfo reading the layout Resources/UI/XML/<file>.xml
		public static void Info(GameObject go, string file)
		{
			GameInfo info = go.AddComponent<GameInfo>();
			info.fileName = file;
			info.readXML = true;
			info.targetWidth = GameInfo.MAX_WIDTH;
			info.targetHeight = GameInfo.MAX_HEIGHT;
		}

		// the popUP that GameManager/LoginManager fill: popUpBox/txt and the buttons' txt
		public static void PopUp(Dictionary<string, GameObject> layout)
		{
			GameObject popUP = Obj("popUP");
			foreach (string part in new[] { "popUpBox", "yesButton", "noButton", "okButton" })
			{
				layout[part].transform.parent = popUP.transform;
				Text("txt", layout[part]);
			}
		}

		// the promo: its buttons' pictures ("try now", "no thanks") are inspector values
		public static void PromoAd()
		{
			CrossPromotionalAd ad = Obj("CrossPromotionalAd").AddComponent<CrossPromotionalAd>();
			ad.tryNow = new Texture2D(200, 90) { name = "tryNow" };
			ad.noThanks = new Texture2D(200, 90) { name = "noThanks" };
		}

		// One object per Object/Type node of Resources/UI/XML/<file>.xml, with a BoxCollider and the
		// component its type needs:
		//   manager              the game component named as the element (e.g. HomeManager), not placed
		//   hScroll/vScroll/hChild order 0 (the strip)
		//                        hScroll: HorizontalLoopTabAdjuster when the page/subPart has a leftB,
		//                        else HorizontalTabAdjuster; vScroll: VerticalTabAdjuster;
		//                        hChild: HorizontalChildAdjuster; placed by AdjustToScreen
		//   hScroll/vScroll/hChild order 1+ (tabs)
		//                        child of the strip, placed by PlaceAccordingToResolution (x, y, w, h in
		//                        1024x768 design pixels, z depth); TouchForwarder on hScroll/vScroll tabs
		//   hMeasure/vMeasure    ScrollAdjuster, trigger collider, AdjustToScreen
		//   button/popUp         AdjustToScreen and TouchForwarder
		//   anything else        AdjustToScreen (x, y pixels from bottom left, z depth, w/h 100 = 1 unit)
		public static Dictionary<string, GameObject> Layout(string file)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(Engine.ResourcesDir, "UI", "XML", file + ".xml"));
			List<XmlElement> nodes = new List<XmlElement>();
			foreach (XmlElement n in doc.SelectNodes("Object/Type"))
				nodes.Add(n);

			Dictionary<string, GameObject> objs = new Dictionary<string, GameObject>();
			foreach (XmlElement n in nodes)
				objs[n.GetAttribute("name")] = Obj(n.GetAttribute("name"));

			foreach (XmlElement n in nodes)
			{
				GameObject go = objs[n.GetAttribute("name")];
				string type = n.GetAttribute("type"), page = n.GetAttribute("page"), sub = n.GetAttribute("subPart");
				bool strip = type == "hScroll" || type == "vScroll" || type == "hChild";
				int order = int.Parse(n.GetAttribute("order"));
				BoxCollider box = go.AddComponent<BoxCollider>();

				if (type == "manager")
				{
					System.Type t = typeof(GameInfo).Assembly.GetType(go.name);
					if (t != null)
						go.AddComponent(t);
					continue;
				}
				if (strip && order > 0)
				{
					XmlElement owner = Find(nodes, type, page, sub);
					if (owner != null)
						go.transform.parent = objs[owner.GetAttribute("name")].transform;
					PlaceAccordingToResolution place = go.AddComponent<PlaceAccordingToResolution>();
					place.affectPosition = true;
					place.affectScale = true;
					place.targetWidth = GameInfo.MAX_WIDTH;
					place.targetHeight = GameInfo.MAX_HEIGHT;
					if (type != "hChild")
						go.AddComponent<TouchForwarder>();
					continue;
				}

				AdjustToScreen adjust = go.AddComponent<AdjustToScreen>();
				adjust.alignXY = true;
				adjust.alignWH = true;
				if (type == "hScroll")
				{
					if (Find(nodes, "leftB", page, sub) != null)
						go.AddComponent<HorizontalLoopTabAdjuster>();
					else
						go.AddComponent<HorizontalTabAdjuster>();
				}
				else if (type == "vScroll")
					go.AddComponent<VerticalTabAdjuster>();
				else if (type == "hChild")
					go.AddComponent<HorizontalChildAdjuster>();
				else if (type == "hMeasure" || type == "vMeasure")
				{
					box.isTrigger = true;
					go.AddComponent<ScrollAdjuster>();
				}
				else if (type == "button" || type == "popUp")
					go.AddComponent<TouchForwarder>();
			}
			return objs;
		}

		// the first node of that type, page and subPart with order 0
		static XmlElement Find(List<XmlElement> nodes, string type, string page, string sub)
		{
			foreach (XmlElement n in nodes)
				if (n.GetAttribute("type") == type && n.GetAttribute("page") == page
					&& n.GetAttribute("subPart") == sub && n.GetAttribute("order") == "0")
					return n;
			return null;
		}
	}
}
