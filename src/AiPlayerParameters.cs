/*
 * Loads one career race's opponent settings from the text asset at Resources path "Xml/career" and
 * copies them into public fields that other code reads after the call. read_xml parses the whole
 * XML document on every call, selects one element by a path built from its two arguments, and
 * turns each of that element's attributes into one field. Four attributes are parsed as integers
 * and the rest as floats. Nothing is cached, so a second call re-reads the asset and overwrites
 * every field.
 */
using System.Globalization;
using System.Xml;
using UnityEngine;

/// <summary>
/// Holds plain data only; every field stays at zero until read_xml succeeds.
/// </summary>
public class AiPlayerParameters : ScriptableObject
{
    public float _weight;
    public float _grip;
    public float _wheelDiameter;
    /// <summary>
    /// Filled from the attribute "g_n", while _gearRatio1 to _gearRatio6 come from "g_1" to "g_6".
    /// </summary>
    public float _gearRatio0;
    public float _gearRatio1;
    public float _gearRatio2;
    public float _gearRatio3;
    public float _gearRatio4;
    public float _gearRatio5;
    public float _gearRatio6;
    public float _manualAcceleration;
    public float _manualDeacceleration;
    public float _autoAcceleration;
    public float _autoDeacceleration;
    public float _rpmLimit;
    public float _rpmPeak;
    public float _frontSprocket;
    public float _rearSprocket;
    /// <summary>
    /// Filled from the attribute "orate".
    /// </summary>
    public float _overHeatRPM;
    public float _earlyChangeRate;
    public float _goodChangeRate;
    public float _perfectChangeRate;
    public float _lateChangeRate;
    public int _bikeType;
    public int _bikeColor;
    public int _aiTexture;
    /// <summary>
    /// Filled from the attribute "cash".
    /// </summary>
    public float _racePrize;
    public int _trackLength;

    public AiPlayerParameters()
    {
    }

    /// <summary>
    /// level_no and raceNo are element names joined into an XPath, so for "level2" and "race5" the
    /// element read is Career/level2/race5.
    /// </summary>
    public void read_xml(string level_no, string raceNo)
    {
        // Resources.Load takes the path without a file extension; if no asset is found it returns
        // null and asset.text throws.
        TextAsset asset = (TextAsset) Resources.Load("Xml/career");
        XmlDocument document = new XmlDocument();
        document.LoadXml(asset.text);
        // SelectSingleNode returns the first matching element, or null when none matches, and on
        // null the attribute reads below throw.
        XmlNode node = document.SelectSingleNode(("Career/" + level_no + "/") + raceNo);
        // Every attribute must be present, because GetNamedItem returns null for a missing one and
        // .Value on that throws. Decimals in the asset use a point, whatever the device's culture.
        this._trackLength = int.Parse(node.Attributes.GetNamedItem("trackL").Value);
        // These integer fields need whole-number text, since int.Parse rejects a value such as
        // "2.0".
        this._bikeType = int.Parse(node.Attributes.GetNamedItem("aiBike").Value);
        this._bikeColor = int.Parse(node.Attributes.GetNamedItem("aiBikeTex").Value);
        this._aiTexture = int.Parse(node.Attributes.GetNamedItem("aiTex").Value);
        this._weight = float.Parse(node.Attributes.GetNamedItem("w").Value, CultureInfo.InvariantCulture);
        this._grip = float.Parse(node.Attributes.GetNamedItem("grip").Value, CultureInfo.InvariantCulture);
        this._wheelDiameter = float.Parse(node.Attributes.GetNamedItem("wd").Value, CultureInfo.InvariantCulture);
        this._gearRatio0 = float.Parse(node.Attributes.GetNamedItem("g_n").Value, CultureInfo.InvariantCulture);
        this._gearRatio1 = float.Parse(node.Attributes.GetNamedItem("g_1").Value, CultureInfo.InvariantCulture);
        this._gearRatio2 = float.Parse(node.Attributes.GetNamedItem("g_2").Value, CultureInfo.InvariantCulture);
        this._gearRatio3 = float.Parse(node.Attributes.GetNamedItem("g_3").Value, CultureInfo.InvariantCulture);
        this._gearRatio4 = float.Parse(node.Attributes.GetNamedItem("g_4").Value, CultureInfo.InvariantCulture);
        this._gearRatio5 = float.Parse(node.Attributes.GetNamedItem("g_5").Value, CultureInfo.InvariantCulture);
        this._gearRatio6 = float.Parse(node.Attributes.GetNamedItem("g_6").Value, CultureInfo.InvariantCulture);
        this._manualAcceleration = float.Parse(node.Attributes.GetNamedItem("ma").Value, CultureInfo.InvariantCulture);
        this._manualDeacceleration = float.Parse(node.Attributes.GetNamedItem("md").Value, CultureInfo.InvariantCulture);
        this._autoAcceleration = float.Parse(node.Attributes.GetNamedItem("aa").Value, CultureInfo.InvariantCulture);
        this._autoDeacceleration = float.Parse(node.Attributes.GetNamedItem("ad").Value, CultureInfo.InvariantCulture);
        this._rpmLimit = float.Parse(node.Attributes.GetNamedItem("rpm_limit").Value, CultureInfo.InvariantCulture);
        this._rpmPeak = float.Parse(node.Attributes.GetNamedItem("rpm_peak").Value, CultureInfo.InvariantCulture);
        this._frontSprocket = float.Parse(node.Attributes.GetNamedItem("fsprocket").Value, CultureInfo.InvariantCulture);
        this._rearSprocket = float.Parse(node.Attributes.GetNamedItem("rsprocket").Value, CultureInfo.InvariantCulture);
        this._overHeatRPM = float.Parse(node.Attributes.GetNamedItem("orate").Value, CultureInfo.InvariantCulture);
        this._earlyChangeRate = float.Parse(node.Attributes.GetNamedItem("early_change_rate").Value, CultureInfo.InvariantCulture);
        this._goodChangeRate = float.Parse(node.Attributes.GetNamedItem("good_change_rate").Value, CultureInfo.InvariantCulture);
        this._perfectChangeRate = float.Parse(node.Attributes.GetNamedItem("perfect_change_rate").Value, CultureInfo.InvariantCulture);
        this._lateChangeRate = float.Parse(node.Attributes.GetNamedItem("late_change_rate").Value, CultureInfo.InvariantCulture);
        this._racePrize = float.Parse(node.Attributes.GetNamedItem("cash").Value, CultureInfo.InvariantCulture);
    }
}
