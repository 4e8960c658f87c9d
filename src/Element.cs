using UnityEngine;

/// <summary>
/// One object of a layout XML (UI/XML/&lt;layout&gt;): its name, what it is, where it sits on the
/// screen and which page and sub part it belongs to.
/// </summary>
public class Element : ScriptableObject {

	// Its own name: the instance is destroyed once listed, and the lookups keep reading this.
	public new string name;
	public string grouped;
	public string type;
	public string page;
	public string subPart;
	public int order;
	public int isClone;
	public Vector3 screenPos;
	public Vector3 screenScale;
}
