/*
 * Holds one bike's tuning values on a ScriptableObject. read_xml fills every field except _nitro
 * from the attributes of the bike's element in the Resources asset Xml/Bikes. read_upgrade_xml
 * then reads the player's saved upgrade levels from PlayerPrefs and looks up per-level deltas in
 * Xml/bikesUpgrade. For each of seven categories with a level above zero, it adds those deltas,
 * times the level, to weight, grip, wheel diameter and automatic acceleration. The upgrades use +=
 * on the current values, so read_xml must run first, and a second call to read_upgrade_xml adds
 * the same upgrades again.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;


public class JohnPlayerParameters : ScriptableObject {
	
	//vehicle parameters
	public float _weight;
	public float _grip;
	public float _wheelDiameter;

	//segear ratios
	public float _gearRatio0;
	public float _gearRatio1;
	public float _gearRatio2;
	public float _gearRatio3;
	public float _gearRatio4;
	public float _gearRatio5;
	public float _gearRatio6;
	
	
	//acceleration
	public float _manualAcceleration;
	public float _manualDeacceleration;
	public float _autoAcceleration;
	public float _autoDeacceleration;
	
	//rpm
	public float _rpmLimit;
	public float _rpmPeak;
	
	//transmissions
	public float _frontSprocket;
	public float _rearSprocket;

	/// <summary>
	/// Filled from the orate attribute, not from one named after the field.
	/// </summary>
	public float _overHeatRPM;

	//Nitro
	public bool _nitro;
	
	public float _earlyChangeRate;
	public float _goodChangeRate;
	public float _perfectChangeRate;
	public float _lateChangeRate;

	/// <summary>
	/// Parsed as an integer from the level attribute, so a decimal value there throws.
	/// </summary>
	public int _bikeLevel;

	public string _basictype;
	public string _biketype;
	
	//Xml implementaion
	/*infomation about root
	 * 
	 * Bikes
	 * Shadow_AC150 : bikename
	 * basictype: super ,type | name of the bike
	 * biketype: std | a bike has three differrnt sub bikes classification : std, pro, extrim
	 * level : it depends on the podium position
	 * w : weight of the bike, es: weight = 100 
	 * grip : grip of the bike, es: grip = 1 to 6
	 * wd : wheeldiameter, es: wd = 80
	 * g_n : gear ratio of the bike, es: g_n = 1.23;
	 * g_1: g_6 : gear ratio of the bike, es: g_n = 1.23;
	 * ma : manual acceleration of the bike, es: ma = 300
	 * md : manual deceleration of the bike, es: md = 250
	 * 
	 */

	public void read_xml(string  bike_name)
	{
		// The path is relative to a Resources folder and has no extension; if no asset exists
		// there, textXML is null and reading its text throws.
		TextAsset textXML = (TextAsset)Resources.Load("Xml/Bikes");
		XmlDocument docBikes = new XmlDocument();
		docBikes.LoadXml(textXML.text);
		// bike_name is used as an XPath step directly under the Bikes root element. An unknown
		// name gives null, and the attribute reads below then throw.
		XmlNode nodeSelected = docBikes.SelectSingleNode("Bikes/"+bike_name);
		
		// Every attribute read here is required. GetNamedItem returns null for a missing one and
		// .Value then throws, so the fields set before that point keep their new values and the
		// rest keep their old ones.
		_basictype = nodeSelected.Attributes.GetNamedItem("basictype").Value;
		_biketype = nodeSelected.Attributes.GetNamedItem("biketype").Value;

		_bikeLevel = int.Parse(nodeSelected.Attributes.GetNamedItem("level").Value);
		// Decimals in the XML use a point, whatever the device's culture.
		_weight = float.Parse(nodeSelected.Attributes.GetNamedItem("w").Value, CultureInfo.InvariantCulture);
		_grip = float.Parse(nodeSelected.Attributes.GetNamedItem("grip").Value, CultureInfo.InvariantCulture);
		_wheelDiameter = float.Parse(nodeSelected.Attributes.GetNamedItem("wd").Value, CultureInfo.InvariantCulture);
		
		// g_n fills _gearRatio0, and g_1 to g_6 fill the numbered gears in order.
		_gearRatio0 = float.Parse(nodeSelected.Attributes.GetNamedItem("g_n").Value, CultureInfo.InvariantCulture);
		_gearRatio1 = float.Parse(nodeSelected.Attributes.GetNamedItem("g_1").Value, CultureInfo.InvariantCulture);
		_gearRatio2 = float.Parse(nodeSelected.Attributes.GetNamedItem("g_2").Value, CultureInfo.InvariantCulture);
		_gearRatio3 = float.Parse(nodeSelected.Attributes.GetNamedItem("g_3").Value, CultureInfo.InvariantCulture);
		_gearRatio4 = float.Parse(nodeSelected.Attributes.GetNamedItem("g_4").Value, CultureInfo.InvariantCulture);
		_gearRatio5 = float.Parse(nodeSelected.Attributes.GetNamedItem("g_5").Value, CultureInfo.InvariantCulture);
		_gearRatio6 = float.Parse(nodeSelected.Attributes.GetNamedItem("g_6").Value, CultureInfo.InvariantCulture);

		_manualAcceleration = float.Parse(nodeSelected.Attributes.GetNamedItem("ma").Value, CultureInfo.InvariantCulture);
		_manualDeacceleration = float.Parse(nodeSelected.Attributes.GetNamedItem("md").Value, CultureInfo.InvariantCulture);

		// aa and ad are read next to ma and md; of these four, only _autoAcceleration is raised
		// again by read_upgrade_xml.
		_autoAcceleration = float.Parse(nodeSelected.Attributes.GetNamedItem("aa").Value, CultureInfo.InvariantCulture);
		_autoDeacceleration = float.Parse(nodeSelected.Attributes.GetNamedItem("ad").Value, CultureInfo.InvariantCulture);
		
		_rpmLimit = float.Parse(nodeSelected.Attributes.GetNamedItem("rpm_limit").Value, CultureInfo.InvariantCulture);
		_rpmPeak = float.Parse(nodeSelected.Attributes.GetNamedItem("rpm_peak").Value, CultureInfo.InvariantCulture);
		_frontSprocket = float.Parse(nodeSelected.Attributes.GetNamedItem("fsprocket").Value, CultureInfo.InvariantCulture);
		_rearSprocket = float.Parse(nodeSelected.Attributes.GetNamedItem("rsprocket").Value, CultureInfo.InvariantCulture);
		
		_overHeatRPM = float.Parse(nodeSelected.Attributes.GetNamedItem("orate").Value, CultureInfo.InvariantCulture);
		
		// The four shift-rate values come from the attributes ending in _change_rate.
		_earlyChangeRate = float.Parse(nodeSelected.Attributes.GetNamedItem("early_change_rate").Value, CultureInfo.InvariantCulture);
		_goodChangeRate = float.Parse(nodeSelected.Attributes.GetNamedItem("good_change_rate").Value, CultureInfo.InvariantCulture);
		_perfectChangeRate = float.Parse(nodeSelected.Attributes.GetNamedItem("perfect_change_rate").Value, CultureInfo.InvariantCulture);
		_lateChangeRate = float.Parse(nodeSelected.Attributes.GetNamedItem("late_change_rate").Value, CultureInfo.InvariantCulture);

	}
	//reads upgrade xmlfile and modifes the current parameters with upgrade parameters
	public void read_upgrade_xml(string current)
	{
		//upgrade name to upgrade level
		System.Collections.Generic.Dictionary<string, int> upgrade_level = new System.Collections.Generic.Dictionary<string, int>();

		string current_bike = current;

		// The saved string is keyed by the bike name plus Upg. It is expected to hold
		// comma-separated entries such as engine#2, each made of a category name and a
		// whole-number level joined by #.
		string bike_upgrade_string = PlayerPrefs.GetString (current_bike+"Upg");

		Debug.Log(bike_upgrade_string);

		// An empty or missing preference gives a single empty entry, so widgets[1] below throws. A
		// category name listed twice makes Dictionary.Add throw.
		string[] upgrade_array = bike_upgrade_string.Split (',');

		foreach (string widget in upgrade_array) {
			string[] widgets = widget.Split ('#');
			upgrade_level.Add(widgets[0], int.Parse(widgets[1]));
				}

		TextAsset textXML = (TextAsset)Resources.Load("Xml/bikesUpgrade");
		XmlDocument docBikes = new XmlDocument();
		docBikes.LoadXml(textXML.text);
		XmlNode nodeSelected = docBikes.SelectSingleNode("Bikes/"+current_bike);


		string tempString;
		// All seven categories read below (engine, turbo, trans, ecu, nitro, wheels, frame) must
		// appear in the saved string, or the indexer throws KeyNotFoundException. A level of 0
		// skips that category.
		if (upgrade_level ["engine"] > 0) {
			// The attribute name is a category prefix plus the level, so engine level 2 reads e2.
			// Its value is a comma list whose fields 1 to 4 are the weight, grip, wheel diameter
			// and automatic acceleration deltas.
			tempString = "e"+(upgrade_level["engine"]);
			string engine_string = nodeSelected.Attributes.GetNamedItem(tempString).Value;
			string[] engine_string_array = engine_string.Split(',');
			// Each delta is multiplied by the level before it is added. For example, with e2 =
			// a,5,0.5,0,20 the bike gains 10 weight, 1 grip, 0 wheel diameter and 40 automatic
			// acceleration.
			float temp_weight = float.Parse(engine_string_array[1])*upgrade_level["engine"];
			float temp_grip = float.Parse(engine_string_array[2])*upgrade_level["engine"];
			float temp_wd = float.Parse(engine_string_array[3])*upgrade_level["engine"];
			float temp_auto = float.Parse(engine_string_array[4])*upgrade_level["engine"];

			_weight += temp_weight;
			_grip += temp_grip;
			_wheelDiameter += temp_wd;
			_autoAcceleration += temp_auto;
			
		}
		// Turbo, transmission and ECU follow the same steps with prefixes t, tr and el.
		if (upgrade_level ["turbo"] > 0) {
			tempString = "t"+(upgrade_level["turbo"]);
					string engine_string = nodeSelected.Attributes.GetNamedItem(tempString).Value;
					string[] engine_string_array = engine_string.Split(',');
					float temp_weight = float.Parse(engine_string_array[1])*upgrade_level["turbo"];
					float temp_grip = float.Parse(engine_string_array[2])*upgrade_level["turbo"];
					float temp_wd = float.Parse(engine_string_array[3])*upgrade_level["turbo"];
					float temp_auto = float.Parse(engine_string_array[4])*upgrade_level["turbo"];
			
			_weight += temp_weight;
			_grip += temp_grip;
			_wheelDiameter += temp_wd;
			_autoAcceleration += temp_auto;
			
		}
		if (upgrade_level ["trans"] > 0) {
			tempString = "tr"+(upgrade_level["trans"]);
					string engine_string = nodeSelected.Attributes.GetNamedItem(tempString).Value;
					string[] engine_string_array = engine_string.Split(',');
					float temp_weight = float.Parse(engine_string_array[1])*upgrade_level["trans"];
					float temp_grip = float.Parse(engine_string_array[2])*upgrade_level["trans"];
					float temp_wd = float.Parse(engine_string_array[3])*upgrade_level["trans"];
					float temp_auto = float.Parse(engine_string_array[4])*upgrade_level["trans"];
			
			_weight += temp_weight;
			_grip += temp_grip;
			_wheelDiameter += temp_wd;
			_autoAcceleration += temp_auto;
			
		}
		if (upgrade_level ["ecu"] > 0) {
			tempString = "el"+(upgrade_level["ecu"]);
					string engine_string = nodeSelected.Attributes.GetNamedItem(tempString).Value;
					string[] engine_string_array = engine_string.Split(',');
					float temp_weight = float.Parse(engine_string_array[1])*upgrade_level["ecu"];
					float temp_grip = float.Parse(engine_string_array[2])*upgrade_level["ecu"];
					float temp_wd = float.Parse(engine_string_array[3])*upgrade_level["ecu"];
					float temp_auto = float.Parse(engine_string_array[4])*upgrade_level["ecu"];
			
			_weight += temp_weight;
			_grip += temp_grip;
			_wheelDiameter += temp_wd;
			_autoAcceleration += temp_auto;
		}

		// Nitro adds its deltas like the others and also turns _nitro on; this method never sets
		// it back to false.
		if (upgrade_level ["nitro"] > 0) {
			tempString = "n"+(upgrade_level["nitro"]);
			string engine_string = nodeSelected.Attributes.GetNamedItem(tempString).Value;
			string[] engine_string_array = engine_string.Split(',');
			float temp_weight = float.Parse(engine_string_array[1])*upgrade_level["nitro"];
			float temp_grip = float.Parse(engine_string_array[2])*upgrade_level["nitro"];
			float temp_wd = float.Parse(engine_string_array[3])*upgrade_level["nitro"];
			float temp_auto = float.Parse(engine_string_array[4])*upgrade_level["nitro"];
			
			_weight += temp_weight;
			_grip += temp_grip;
			_wheelDiameter += temp_wd;
			_autoAcceleration += temp_auto;
			_nitro=true;
		}
		// Wheels and frame use prefixes w and f and change the same four fields as every other
		// category.
		if (upgrade_level ["wheels"] > 0) {
			tempString = "w"+(upgrade_level["wheels"]);
			string engine_string = nodeSelected.Attributes.GetNamedItem(tempString).Value;
			string[] engine_string_array = engine_string.Split(',');
			float temp_weight = float.Parse(engine_string_array[1])*upgrade_level["wheels"];
			float temp_grip = float.Parse(engine_string_array[2])*upgrade_level["wheels"];
			float temp_wd = float.Parse(engine_string_array[3])*upgrade_level["wheels"];
			float temp_auto = float.Parse(engine_string_array[4])*upgrade_level["wheels"];
			
			_weight += temp_weight;
			_grip += temp_grip;
			_wheelDiameter += temp_wd;
			_autoAcceleration += temp_auto;
		}
		if (upgrade_level ["frame"] > 0) {
			tempString = "f"+(upgrade_level["frame"]);
			string engine_string = nodeSelected.Attributes.GetNamedItem(tempString).Value;
			string[] engine_string_array = engine_string.Split(',');
			float temp_weight = float.Parse(engine_string_array[1])*upgrade_level["frame"];
			float temp_grip = float.Parse(engine_string_array[2])*upgrade_level["frame"];
			float temp_wd = float.Parse(engine_string_array[3])*upgrade_level["frame"];
			float temp_auto = float.Parse(engine_string_array[4])*upgrade_level["frame"];
			
			_weight += temp_weight;
			_grip += temp_grip;
			_wheelDiameter += temp_wd;
			_autoAcceleration += temp_auto;
		}

	}
	
}
