/*
 * Sets up shared game state: on Awake it computes screen scale factors and, when enabled, fills
 * static lists of UI layout elements from an XML resource. Each element read from XML sits at the
 * same index in elementList as the scene object in objectList found by its name. The lookup
 * helpers scan elementList in order, and the delete helpers remove from both lists at one index so
 * the pairing holds. Player progress (overview stats, per-bike stats and upgrade levels) is saved
 * in PlayerPrefs as comma-separated "key#value" strings. readAvailUpgrade has to run before
 * readBikeUpgradedData, which uses the equipped levels to add upgrade bonuses to a bike's base
 * stats.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class GameInfo : MonoBehaviour {
		public static float defaultZValue = 6.66f;
		public static int MAX_WIDTH = 1024;
		public static int MAX_HEIGHT = 768;
		/// <summary>
		/// Reference resolution set on the component; Awake divides the real screen size by these
		/// to get aspectWidth and aspectHeight.
		/// </summary>
		public float targetWidth;
		public float targetHeight;
		
		public string fileName;
		public bool readXML = false;
		
		/// <summary>
		/// Static, so one instance is shared by every scene and script; Start sets it only when a
		/// "Common" object exists, otherwise it keeps whatever value it already had.
		/// </summary>
		public static GameObject John;
		
		public static float aspectWidth;
		public static float aspectHeight;
		
		/// <summary>
		/// elementList and objectList are parallel: the scene object for elementList[i] is
		/// objectList[i], and that entry may be null if no scene object was found.
		/// </summary>
		public static List<Element> elementList;
		public static List<GameObject> objectList;
		public static List<GameObject> currentActiveObj;
		
		private static XmlNodeList _xlist;
		
		public static List<Element> selectedElements;
		public static int playerMoney;
		
		public static string currBike;
		public static int currGrip;
		public static int currWeight;
		public static int currPower;
	
		
		public static int maxGrip;
		public static int maxWeight;
		public static int maxPower;
		
		public static bool music;
		public static bool sfx;
		public static string tableId;
		public static string playerName;
		public static string tableName;
		public static string prevCommonButton;
		/// <summary>
		/// Both keyed by upgrade slot name; readAvailUpgrade fills them together, so they hold the
		/// same keys.
		/// </summary>
		public static Dictionary<string, int> currUpgAvail;
		public static Dictionary<string, int> currUpgEquip;
		public static Dictionary<string, float> overviewStats;
		public static Dictionary<string, float> currBikeStats;
		// Use this for initialization
		void Awake () {
			
			// With a 2048-pixel-wide screen and targetWidth 1024, aspectWidth is 2.0; a zero
			// target gives infinity through float division rather than an exception.
			aspectWidth = Screen.width/targetWidth;
			aspectHeight = Screen.height/targetHeight;
			
			// The collections are created before the XML check, so they exist empty even when
			// readXML is false; static helpers called before any Awake would find them null.
			elementList = new List<Element>();
			objectList = new List<GameObject>();
			currUpgAvail = new Dictionary<string, int>();
			currUpgEquip = new Dictionary<string, int>();
			overviewStats = new Dictionary<string, float>();
			currBikeStats = new Dictionary<string, float>();
			selectedElements = new List<Element>();
			currentActiveObj = new List<GameObject>();
		    if(readXML)
			{
				XmlDocument xmldoc = new XmlDocument();
				// With no resolver, the parser does not fetch external resources the XML refers
				// to.
				xmldoc.XmlResolver = null;
			    // Resources.Load returns null for a missing asset, and the .text access on the
			    // next line then throws.
			    TextAsset textAsset = (TextAsset) Resources.Load("UI/XML/"+fileName);
				xmldoc.LoadXml(textAsset.text);
				
				// Selects every Type child of the root Object element, in document order, which is
				// the order of elementList.
				_xlist = xmldoc.SelectNodes("Object/Type");
				
				foreach (XmlNode xn in _xlist) 
				{
					Element el = (Element) ScriptableObject.CreateInstance("Element");
					el.name = xn.Attributes.GetNamedItem("name").Value;
					el.grouped = xn.Attributes.GetNamedItem("grouped").Value;
					el.type = xn.Attributes.GetNamedItem("type").Value;
					el.page = xn.Attributes.GetNamedItem("page").Value;
      				el.subPart = xn.Attributes.GetNamedItem("subPart").Value;
			        // The decimal values are read in the invariant culture, as the XML writes them. A
			        // missing attribute makes GetNamedItem return null, and the .Value access that
			        // follows throws.
			        el.order = int.Parse(xn.Attributes.GetNamedItem("order").Value);
					el.isClone = int.Parse(xn.Attributes.GetNamedItem("isClone").Value);
					float x = float.Parse(xn.Attributes.GetNamedItem("x").Value, System.Globalization.CultureInfo.InvariantCulture);
					float y = float.Parse(xn.Attributes.GetNamedItem("y").Value, System.Globalization.CultureInfo.InvariantCulture);
					float z = float.Parse(xn.Attributes.GetNamedItem("z").Value, System.Globalization.CultureInfo.InvariantCulture);
					el.screenPos = new Vector3(x,y,z);
					
					float w = float.Parse(xn.Attributes.GetNamedItem("w").Value, System.Globalization.CultureInfo.InvariantCulture);
					float h = float.Parse(xn.Attributes.GetNamedItem("h").Value, System.Globalization.CultureInfo.InvariantCulture);
					el.screenScale = new Vector3(w,h,1);
					
					elementList.Add(el);
					// GameObject.Find returns null when no active object has that name; the null
					// is still added so the indexes stay aligned with elementList.
					objectList.Add(GameObject.Find(el.name));
					Destroy(el);
					el = null;
				}
			}
		}

		// Use this for initialization
		void Start () {
		
			// The prefab is instantiated and then set inactive, so it stays hidden until other
			// code activates it.
			if(GameObject.Find("Common") != null)
			{
				John = (GameObject) Instantiate(Resources.Load("UI/Prefab/johny"));
				John.SetActiveRecursively(false);
			}
		}
		
		// Update is called once per frame
		void Update () {
		}
		
		public static void readOverviewStats()
		{
			// Stored as "key#value,key#value", decimals with a point. A missing key gives an empty
			// string, which splits into a single item without '#', so temp[1] throws. Add throws if
			// the dictionary already holds a key, so the stats must be cleared before a second read.
			string data = PlayerPrefs.GetString("overview");
			foreach(string item  in data.Split(','))
			{
				string[] temp = item.Split('#');
				overviewStats.Add(temp[0],float.Parse(temp[1],System.Globalization.CultureInfo.InvariantCulture));
			}
		}
		
		public static void writeOverviewStats()
		{
			// For entries {a: 1.5, b: 2} the loop builds "a#1.5,b#2,", and the Substring drops the
			// trailing comma; an empty dictionary gives a zero-length string, so Substring(0, -1)
			// throws.
			string data = string.Empty;
			foreach(KeyValuePair<string, float> entry in overviewStats)
			{
			   string val = entry.Key+"#"+entry.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
			   data = data + val + ",";
			}
			data = data.Substring(0,data.Length -1 );
			
			PlayerPrefs.SetString("overview", data);
			PlayerPrefs.Save();
		}
		
		public static void readCurrBikeStats(string bikeName)
		{
			// Same "key#value" format as the overview stats, stored under bikeName + "Stats",
			// decimals with a point; cleared first, as the upgrades are.
			currBikeStats.Clear();
			string data = PlayerPrefs.GetString(bikeName+"Stats");
			foreach(string item  in data.Split(','))
			{
				string[] temp = item.Split('#');
				currBikeStats.Add(temp[0],float.Parse(temp[1],System.Globalization.CultureInfo.InvariantCulture));
			}
		}
		
		public static void writeCurrBikeStats(string bikeName)
		{
			string data = string.Empty;
			foreach(KeyValuePair<string, float> entry in currBikeStats)
			{
			   string val = entry.Key+"#"+entry.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
			   data = data + val + ",";
			}
			data = data.Substring(0,data.Length -1 );
			
			PlayerPrefs.SetString(bikeName+"Stats", data);
			PlayerPrefs.Save();
		}
		
		/// <summary>
		/// Each stored item is "slot#equipped#available", so "engine#2#3" sets
		/// currUpgEquip["engine"] to 2 and currUpgAvail["engine"] to 3; a missing preference splits
		/// into one item without '#', and temp[1] throws.
		/// </summary>
		public static void readAvailUpgrade(string bikeName)
		{
			currUpgEquip.Clear();
			currUpgAvail.Clear();
			string data = PlayerPrefs.GetString(bikeName+"Upg");
			foreach(string item  in data.Split(','))
			{
				string[] temp = item.Split('#');
				currUpgEquip.Add(temp[0],int.Parse(temp[1]));
				currUpgAvail.Add(temp[0],int.Parse(temp[2]));
			}
		}
	
		public static void writeAvailUpgrade(string bikeName)
		{
			string data = string.Empty;
			// The equipped value is looked up by each available key, so a key present only in
			// currUpgAvail throws KeyNotFoundException; like the other writers, an empty
			// dictionary makes the Substring throw.
			foreach(KeyValuePair<string, int> entry in currUpgAvail)
			{
			   string val = entry.Key+"#"+currUpgEquip[entry.Key]+"#"+entry.Value;
			   data = data + val + ",";
			}
			data = data.Substring(0,data.Length -1 );
			
			PlayerPrefs.SetString(bikeName+"Upg", data);
			PlayerPrefs.Save();
		}
		
		/// <summary>
		/// Starts from the base triple "power,weight,grip" in bStart, then, for each of seven slots
		/// with an equipped level above zero, adds the triple stored under the slot prefix plus
		/// that level. With bStart "10,50,5" and engine level 2 reading e2 "3,-2,0", the result is
		/// power 13, weight 48, grip 5. Indexing currUpgEquip throws if a slot key is absent, so
		/// readAvailUpgrade must first load all seven keys.
		/// </summary>
		public static void readBikeUpgradedData(string bike)
		{
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.XmlResolver = null;
			TextAsset textAsset = (TextAsset) Resources.Load("Xml/bikesUpgrade");
			xmldoc.LoadXml(textAsset.text);
			// The bike name is used as an element name in the XPath; an unknown name makes
			// SelectSingleNode return null, and the Attributes access below throws.
			XmlNode node = xmldoc.SelectSingleNode("Bikes/"+bike);
			
			string startStats = node.Attributes.GetNamedItem("bStart").Value;
	        
	        string[] temp = startStats.Split(',');
	        
	        currPower = int.Parse(temp[0]);
	        currWeight = int.Parse(temp[1]);
	        currGrip = int.Parse(temp[2]);
			
			if(currUpgEquip["engine"]>0)
	        {
	            string data = node.Attributes.GetNamedItem("e"+currUpgEquip["engine"]).Value;
	            string[] tmp = data.Split(',');
	            currPower +=int.Parse(tmp[0]);
	            currWeight +=int.Parse(tmp[1]);
	            currGrip +=int.Parse(tmp[2]);
	        }
	        if(currUpgEquip["turbo"]>0)
	        {
	            string data = node.Attributes.GetNamedItem("t"+currUpgEquip["turbo"]).Value;
	            string[] tmp = data.Split(',');
	            currPower +=int.Parse(tmp[0]);
	            currWeight +=int.Parse(tmp[1]);
	            currGrip +=int.Parse(tmp[2]);
	        }
	        if(currUpgEquip["trans"]>0)
	        {
	            string data = node.Attributes.GetNamedItem("tr"+currUpgEquip["trans"]).Value;
	            string[] tmp = data.Split(',');
	            currPower +=int.Parse(tmp[0]);
	            currWeight +=int.Parse(tmp[1]);
	            currGrip +=int.Parse(tmp[2]);
	        }
	        if(currUpgEquip["ecu"]>0)
	        {
	            string data = node.Attributes.GetNamedItem("el"+currUpgEquip["ecu"]).Value;
	            string[] tmp = data.Split(',');
	            currPower +=int.Parse(tmp[0]);
	            currWeight +=int.Parse(tmp[1]);
	            currGrip +=int.Parse(tmp[2]);
	        }
	        if(currUpgEquip["nitro"]>0)
	        {
	            string data = node.Attributes.GetNamedItem("n" + currUpgEquip["nitro"]).Value;
	            string[] tmp = data.Split(',');
	            currPower +=int.Parse(tmp[0]);
	            currWeight +=int.Parse(tmp[1]);
	            currGrip +=int.Parse(tmp[2]);
	        }
	        if(currUpgEquip["wheels"]>0)
	        {
	            string data = node.Attributes.GetNamedItem("w"+currUpgEquip["wheels"]).Value;
	            string[] tmp = data.Split(',');
	            currPower +=int.Parse(tmp[0]);
	            currWeight +=int.Parse(tmp[1]);
	            currGrip +=int.Parse(tmp[2]);
	        }
	        if(currUpgEquip["frame"]>0)
	        {
	            string data = node.Attributes.GetNamedItem("f" + currUpgEquip["frame"]).Value;
	            string[] tmp = data.Split(',');
	            currPower +=int.Parse(tmp[0]);
	            currWeight +=int.Parse(tmp[1]);
	            currGrip +=int.Parse(tmp[2]);
	        }
			
			// The maxima come straight from bMax and do not depend on the equipped upgrades.
			string maxVal = node.Attributes.GetNamedItem("bMax").Value;
	        
	        string[] temp1 = maxVal.Split(',');
	        
	        maxPower = int.Parse(temp1[0]);
	        maxWeight = int.Parse(temp1[1]);
	        maxGrip = int.Parse(temp1[2]);
		}
		
		/// <summary>
		/// Returns the first element with that name, or null if none matches; each GetElement
		/// overload does a linear scan.
		/// </summary>
		public static Element GetElement(string name)
		{
			Element item = null;
			foreach(Element el in elementList) 
			{ 
				if(el.name == name)
				{
				  item = el; 
				  break;
				}
			}
			return item;
		}
		
		public static Element GetElement(string type, string page)
		{
			Element item = null;
			
			foreach(Element el in elementList) 
			{ 
				if(el.type == type  && el.page == page)
				{
				  item = el; 
				  break;
				}
			}
			return item;
		}
		
		public static Element GetElement(string type, int order, string page, string subPart)
		{
			Element item = null;
			foreach(Element el in elementList) 
			{ 
				if(el.type == type && el.order == order  && el.page == page && el.subPart == subPart)
				{
				  item = el; 
				  break;
				}
			}
			return item;
		}
		
		/// <summary>
		/// Like the overload above, but also matches isClone, so it can pick one clone out of
		/// several with the same type, order, page and subPart.
		/// </summary>
		public static Element GetElement(string type, int order,  int isClone, string page, string subPart)
		{
			Element item = null;
			foreach(Element el in elementList) 
			{ 
				if(el.type == type && el.order == order  && el.isClone == isClone && el.page == page && el.subPart == subPart)
				{
				  item = el; 
				  break;
				}
			}
			return item;
		}
		
		/// <summary>
		/// Counts the elements that match type, page and subPart for any order, clones included.
		/// </summary>
		public static int GetScrollCount(string type,string page,string subPart)
		{
			int count = 0;
			foreach(Element el in elementList) 
			{ 
				if(el.type == type && el.page == page && el.subPart == subPart)
				{
				  count++;
				}
			}
			return count;
		}
		
		/// <summary>
		/// Counts the elements that share type, order and page across all subParts.
		/// </summary>
		public static int GetCloneCount(string type, int order, string page)
		{
			int count = 0;
			foreach(Element el in elementList) 
			{ 
				if(el.type == type && el.order == order  && el.page == page)
				{
				  count++;
				}
			}
			return count;
		}
		
		/// <summary>
		/// Gives the index of the first element with the same name, which is also its index in
		/// objectList; if none matches it returns elementList.Count, which is not a valid index.
		/// </summary>
		public static int GetObjectListNum(Element el)
		{
			int count = 0;
			foreach(Element item in elementList) 
			{ 
				if(item.name == el.name){
					break;
				}
				count++;
			}
			
			return count;
		}
		
		/// <summary>
		/// Scans the whole list and keeps the last match, where GetElement stops at the first.
		/// </summary>
		public static Element GetLastClone(string type, int order, string page, string subPart)
		{
			Element item = null;
			foreach(Element el in elementList) 
			{ 
				if(el.type == type && el.order == order  && el.page == page && el.subPart == subPart)
				{
				  item = el;
				}
			}
			return item;
		}
		
		/// <summary>
		/// RemoveAt runs inside the foreach, and the break that follows leaves the loop before the
		/// enumerator moves on. Only the first element with that name is removed, and nothing
		/// changes when there is no match.
		/// </summary>
		public static void DeleteElement(string name)
		{
			int count = 0;
			foreach(Element el in elementList) 
			{ 
				if(el.name == name)
				{
				  elementList.RemoveAt(count);
				  objectList.RemoveAt(count);
				  break;
				}
				count++;
			}
		}
		
		/// <summary>
		/// Matches by name, not by reference, so it removes the first element named like el even if
		/// it is a different instance.
		/// </summary>
		public static void DeleteElement(Element el)
		{
			int count = 0;
			foreach(Element item in elementList) 
			{ 
				if(item.name == el.name)
				{
				  elementList.RemoveAt(count);
				  objectList.RemoveAt(count);
				  break;
				}
				count++;
			}
		}
		
		/// <summary>
		/// Loads and parses Xml/Bikes on every call; an unknown bike name or a missing level
		/// attribute makes it throw.
		/// </summary>
		public static int getBikeLevel(string bike)	
		{
	        XmlDocument xmldoc = new XmlDocument();
			xmldoc.XmlResolver = null;
			TextAsset textAsset = (TextAsset) Resources.Load("Xml/Bikes");
			xmldoc.LoadXml(textAsset.text);
			XmlNode node = xmldoc.SelectSingleNode("Bikes/"+bike);
	        return int.Parse(node.Attributes.GetNamedItem("level").Value);
		}
}
