using UnityEngine;
using System.Collections.Generic; 
/// <summary>
/// Shows the player character in its saved outfit and acts as a touchable button that lights up
/// while pressed.
/// </summary>
public class JohnBHandler : MonoBehaviour {
	private Element _johnElement;
	private GameObject _pageManager;
	private GameObject _light;
	
	private int animCount;
	private bool _touch;
	private Dictionary<Wardrobe,string> JohnWardrobeH;
	void Awake ()
	{
		
		JohnWardrobeH = new Dictionary<Wardrobe, string> ();
		
		_light = this.gameObject.transform.FindChild ("light").gameObject;
		_light.SetActiveRecursively (false);
		
		readWardrobe ();
		executeWardrobe ();
	}
	// Use this for initialization
	void Start () {
		//required
		_johnElement = GameInfo.GetElement ("JohnCustomButton");
		// Finds the page manager for this button's page so clicks can be forwarded to its
		// handleSelection.
		_pageManager = GameObject.Find (GameInfo.GetElement ("manager", 0, _johnElement.page, string.Empty).name);
		
		animation.Play ("Idle1");
		animation.wrapMode = WrapMode.Loop;
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
	
	//for touch
	//-underlineInput-true, down-touch
	void touchedDown ()
	{
		_light.SetActiveRecursively (true);
		_touch = true;
	}
	
	//-up-touch
	void touchedUp ()
	{
		_light.SetActiveRecursively (false);
		_touch = false;
	}
	
	//-drag-slider
	void touchedMove (InputData inputD)
	{
	}
	
	//required
	void clicked ()
	{
		_light.SetActiveRecursively (false);
		
		//Check if selected elements already has this element
		int count = 0;
		if (GameInfo.selectedElements.Count > 0) {
			foreach (Element elem in GameInfo.selectedElements) {
				// Only one selected element per type, page and subPart is kept; the old entry is
				// removed before the new one is added. The loop breaks right after RemoveAt, so
				// the list is not enumerated after it changes.
				if (elem.type == _johnElement.type && elem.page == _johnElement.page && elem.subPart == _johnElement.subPart) {
					GameInfo.selectedElements.RemoveAt (count);
					break;
				}
				count ++;
			}
		}
		
		if (_johnElement.type == "button") {
			GameInfo.selectedElements.Add (_johnElement);
			_pageManager.SendMessage ("handleSelection", _johnElement);
		}
	}
	
	/// <summary>
	/// Rebuilds the outfit table from the johnWardrobe preference, which is comma-separated entries
	/// of the form part#type_state#texture.
	/// </summary>
	void readWardrobe ()
	{
		JohnWardrobeH.Clear ();
		string johnWard = PlayerPrefs.GetString ("johnWardrobe");
		// An empty or missing preference still yields one empty entry, so the indexing below
		// throws on it.
		string[] val = johnWard.Split (',');// spliting the string into Array 
		
		GameObject cus = this.gameObject.transform.FindChild ("Customisation_Grp").gameObject;
		
		for (int i = 0; i < val.Length; i++) {
		
			string[] extractVal = val [i].Split ('#');//val1-partOfBody,val2-isUnlocked
			
			Wardrobe ward = new Wardrobe ();
			// The entry helmetMesh maps to the child named Secondary_Helmet; every other name must
			// match a child of Customisation_Grp exactly.
			if (extractVal [0] != "helmetMesh") {
				ward.nameObj = cus.transform.FindChild (extractVal [0]).gameObject;
			} else {
				ward.nameObj = cus.transform.FindChild ("Secondary_Helmet").gameObject;
			}
			
			string[] extractVal1 = extractVal [1].Split ('_');//val1-type,val2-isUnlocked
			ward.type = extractVal1 [0];
			ward.state = extractVal1 [1];
			
			// Keys are new Wardrobe objects each time, so a repeated part name adds a second entry
			// instead of throwing.
			JohnWardrobeH.Add (ward, extractVal [2]);// Adding the object and texture value to the dictionary 
		}
		
	}
	
	void executeWardrobe ()
	{
		foreach (KeyValuePair<Wardrobe, string> pair in JohnWardrobeH) {
			GameObject wardObj = pair.Key.nameObj;
			// State "0" hides the part, but its texture is still applied below.
			if (pair.Key.state == "0") {
				wardObj.SetActiveRecursively (false);
			}
			string textVal = pair.Value;
	
			// Textures live in a folder named by the text before the first underscore, e.g.
			// "boots_2" loads UI/Texture/johnWardrobe/boots/boots_2.
			string folder = "UI/Texture/johnWardrobe/" + textVal.Split ('_') [0] + "/";
			Texture texture = (Texture)Resources.Load (folder + textVal); //loading the Texture from the folder path 
			
			// Parts whose name contains "obj" have L and R children, and both sides get the
			// texture.
			if (!(wardObj.name).Contains ("obj")) { //for all the object which are not the .Objs
				wardObj.renderer.material.mainTexture = texture;//applying Texture 
	
			} else { //for all the body part which are .Objs
				GameObject left = wardObj.transform.FindChild ("L").gameObject;
				GameObject right = wardObj.transform.FindChild ("R").gameObject;
				left.renderer.material.mainTexture = texture;
				right.renderer.material.mainTexture = texture;
	
			}
		}
	}
	
	/// <summary>
	/// Hides locked parts again and restores the idle pose and unlit state without reloading
	/// textures.
	/// </summary>
	void repairWardrobe ()
	{
		foreach (KeyValuePair<Wardrobe, string> pair in JohnWardrobeH) {
			GameObject wardObj = pair.Key.nameObj;
			if (pair.Key.state == "0") {
				wardObj.SetActiveRecursively (false);
			}
		}
		//just a precautionary check light is false
		_light.SetActiveRecursively (false);
		//no other animation is being played
		animation.Play ("Idle1");
	}
	
	void resetJohnWardrobe ()
	{
		readWardrobe ();
		executeWardrobe ();
	}
	
	void lightUp ()
	{
		_light.SetActiveRecursively (true);
		// A light-up with no touch in progress turns itself off after half a second; while
		// touched, touchedUp turns it off.
		if (!_touch) {
			Invoke ("lightDown", 0.5f);
		}
	}
	void lightDown ()
	{
		_light.SetActiveRecursively (false);
	}
	
	
}
