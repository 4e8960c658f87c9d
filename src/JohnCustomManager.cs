/*
 * Drives a wardrobe page. Start records the initial parent tab, and one child per parent, in
 * GameInfo.selectedElements. Reset builds the scene: it shows the first child, spawns the garage
 * and model, and prices the item. handleSelection routes taps to parent, child or button handlers.
 * A purchase is first confirmed through GameManager's popup and then completed in Update. Update
 * and FixedUpdate share _changeInCoins to choose between an animated coin count and the stored
 * value.
 */
using UnityEngine;
using System.Xml;

public class JohnCustomManager : MonoBehaviour
{

	string parentType = "hScroll";
	string childType = "vScroll";
	private Element _elem, _selectedParentTab, _selectedChildTab, _selectedChild;

	private GameObject _hMeasure, _vMeasure;
	private GameObject _garage, _john;
	/// <summary>
	/// When set, Destroy makes GameInfo.John reload its wardrobe.
	/// </summary>
	private bool boughtAnything = false;
	private JohnScript _johnScript;
	/// <summary>
	/// Holds the button that is waiting for a popup answer. Update clears it once the answer
	/// arrives.
	/// </summary>
	private Element _currentButton = null;
	/// <summary>
	/// While true, Update animates the displayed coins toward the stored amount, and FixedUpdate
	/// stops writing the exact value.
	/// </summary>
	private bool _changeInCoins = false;
	private float _oldCoinAmount;


	private GameObject _buyButt, _inUseButt ;
	/// <summary>
	/// Set by checkWardrobePrice, and 0 for items whose name contains an underscore.
	/// </summary>
	private int _currClothPrice;
	private GameObject _playerMoney;

	// Use this for initialization
	void Start ()
	{
		_elem = GameInfo.GetElement (this.gameObject.name);
		_playerMoney = GameObject.Find ("playerMoneyJCustom");
		_buyButt = GameObject.Find ("bButtonJCustom");
		_inUseButt = GameObject.Find ("eButtonJCustom");
		//get references to measure scrolls
		foreach (Element e in GameInfo.elementList) {
			if (e.page == _elem.page) {
				if (e.type == "hMeasure") {
					_hMeasure = GameObject.Find (e.name);
				} else if (e.type == "vMeasure") {
					_vMeasure = GameObject.Find (e.name);
				}
			}
		}
		//remove extra similar elements present in selected list
		int count = 0;
		// At most one matching parent entry is removed. The loop stops right after RemoveAt, so it
		// never continues over the changed list.
		foreach (Element e in GameInfo.selectedElements) {
			if (e.type == parentType && e.page == _elem.page && e.subPart == _elem.subPart) {
				GameInfo.selectedElements.RemoveAt (count);
				break;
			}
			count++;
		}
		//set the first parent
		_selectedParentTab = GameInfo.GetElement (parentType, 1, _elem.page, _elem.subPart);
		GameInfo.selectedElements.Add (_selectedParentTab);

		////set the first childElements assosiated with each parents
		foreach (Element elem in GameInfo.elementList) {
			// Every non-zero-order parent on this page adds the child looked up with 2 from the
			// parent's grouped value, so each tab starts with a chosen child.
			if (elem.type == parentType && elem.order != 0 && elem.page == _elem.page && elem.subPart == _elem.subPart) {
				//childinitial
				Element childInitial = GameInfo.GetElement (childType, 2, _elem.page, elem.grouped);
				GameInfo.selectedElements.Add (childInitial);
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The reply flag is consumed whatever the answer. The purchase runs only if the result is
		// positive.
		if (GameManager.popReply) {
			if (GameManager.popResult) {
				handleButton (_currentButton);
			}
			GameManager.popReply = false;
			_currentButton = null;
		}
		if (_changeInCoins) {
			float val = float.Parse (PlayerPrefs.GetString ("playerMoney"));
			// The factor is deltaTime times 12, so it is 0.2 at 60 fps. For example, a display of
			// 100 moving toward 50 shows 90 after one frame.
			_oldCoinAmount = Mathf.Lerp (_oldCoinAmount, val, Time.deltaTime * 12);
	
			TextMesh screenText = (TextMesh)_playerMoney.transform.FindChild ("money").GetComponent (typeof(TextMesh));
			screenText.text = (int)_oldCoinAmount + string.Empty;
			// The animation stops once the display is within 3 coins of the target in either
			// direction, and FixedUpdate then shows the exact value.
			if (val >= _oldCoinAmount) {
				if (val - _oldCoinAmount < 3) {
					_changeInCoins = false;
				}
			} else if (_oldCoinAmount - val < 3) {
				_changeInCoins = false;
			}
		}
	}
	
	void FixedUpdate ()
	{
		// Between animations, the stored string is shown as it is.
		if (!_changeInCoins) {
			string money = PlayerPrefs.GetString ("playerMoney");
			TextMesh screenText = (TextMesh)_playerMoney.transform.FindChild ("money").GetComponent (typeof(TextMesh));
			screenText.text = money;
		}
	}

	void Reset ()
	{
		//remove all elements from scrolls
		ScrollAdjuster script = (ScrollAdjuster)_hMeasure.GetComponent (typeof(ScrollAdjuster));
		// Both scroll lists are emptied before the page is rebuilt.
		if (script._objectToMesure.Count >= 1) {
			script._objectToMesure.Clear ();
		}
		script = (ScrollAdjuster)_vMeasure.GetComponent (typeof(ScrollAdjuster));
		if (script._objectToMesure.Count >= 1) {
			script._objectToMesure.Clear ();
		}
		//initilize scroll elements
		//set first child and its object
		_selectedChildTab = GameInfo.GetElement (childType, 0, _elem.page, _selectedParentTab.grouped);
		GameObject currObject = GameInfo.objectList [(GameInfo.GetObjectListNum (_selectedChildTab))];

		//set first activeChild based on first min z position
		//for vertical
		currObject.SetActiveRecursively (true);
		GameInfo.currentActiveObj.Add (currObject);
		// _selectedChild is the first selected element matching the child tab's type, page and
		// subPart. If none matches, the previous value stays.
		foreach (Element elem in GameInfo.selectedElements) {
			if (elem.type == _selectedChildTab.type && elem.page == _selectedChildTab.page && elem.subPart == _selectedChildTab.subPart) {
				_selectedChild = elem;
				break;
			}
		}
		//Instantiate garage and john tank
		_garage = (GameObject)Instantiate (Resources.Load ("UI/Prefab/Garage"), new Vector3 (1.0039f, 0.087f, -3.614f), Quaternion.Euler (new Vector3 (0, 2.891f, 0)));
		_john = (GameObject)Instantiate (Resources.Load ("UI/Prefab/johnC"), new Vector3 (0.005f, -1.072f, 5.09f), Quaternion.Euler (new Vector3 (0, 200.83f, 0)));
		_johnScript = (JohnScript)_john.GetComponent (typeof(JohnScript));
		// Requires that Start has already put a matching child into selectedElements.
		_johnScript.changeTexture (_selectedChild.grouped, _selectedChild.order.ToString ());
		
		checkWardrobePrice (_selectedChild.grouped, _selectedChild.order.ToString ());
		buyButtonAvail ();
		
	}
	void Destroy ()
	{
		Destroy (_garage);
		_garage = null;
		Destroy (_john);
		_john = null;
		if (boughtAnything) {
			
			// John is enabled, told to reload its wardrobe, then disabled again.
			GameInfo.John.SetActiveRecursively (true);
			GameInfo.John.SendMessage ("resetJohnWardrobe");
			GameInfo.John.SetActiveRecursively (false);
			boughtAnything = false; 
		}

	}
	
	void handleSelection (Element currEL)
	{
		if (currEL.type == parentType) {
			handleParent (currEL);
		} else if (currEL.type == childType) {
			handleChild (currEL);
		} else if (currEL.type == "button") {
			handlePopUp (currEL);
		}
	}
	
	void handleParent (Element currEL)
	{
		// Only the vertical list is cleared, because only the children change with the parent.
		ScrollAdjuster script = (ScrollAdjuster)_vMeasure.GetComponent (typeof(ScrollAdjuster));
		if (script._objectToMesure.Count >= 1) {
			script._objectToMesure.Clear ();
		}
		
		int count = 0;//removing old parents
		foreach (Element elem in GameInfo.selectedElements) {
			if (elem.type == currEL.type && elem.page == currEL.page && elem.subPart == currEL.subPart) {
				GameInfo.selectedElements.RemoveAt (count);
				break;
			}
			count ++;
		}
		//after removing add the new added parent
		GameInfo.selectedElements.Add (currEL);
		_selectedParentTab = currEL;
		//deactive childElement
		int currNum = GameInfo.GetObjectListNum (_selectedChildTab);
		GameObject currObject = GameInfo.objectList [currNum];
		currObject.SetActiveRecursively (false);
		//setting initial childElements related to new parent
		_selectedChildTab = GameInfo.GetElement (childType, 0, _elem.page, _selectedParentTab.grouped);
			
		GameObject activeObj = GameInfo.objectList [(GameInfo.GetObjectListNum (_selectedChildTab))];
		//set initial child object
		activeObj.SetActiveRecursively (true);
		GameInfo.currentActiveObj.Add (activeObj);
		foreach (Element elem in GameInfo.selectedElements) {
			if (elem.type == _selectedChildTab.type && elem.page == _selectedChildTab.page && elem.subPart == _selectedChildTab.subPart) {
				_selectedChild = elem;
				break;
			}
		}
		// A parent switch calls changeAttire, while a child switch calls changeTexture.
		_johnScript.changeAttire (_selectedChild.grouped, _selectedChild.order.ToString ());
		checkWardrobePrice (_selectedChild.grouped, _selectedChild.order.ToString ());
		buyButtonAvail ();
	}
	
	void handleChild (Element currEL)
	{
		int count = 0;
		foreach (Element elem in GameInfo.selectedElements) {
			if (elem.type == currEL.type && elem.page == currEL.page && elem.subPart == currEL.subPart) {
				GameInfo.selectedElements.RemoveAt (count);
				break;
			}
			count ++;
		}
		GameInfo.selectedElements.Add (currEL);
		_selectedChild = currEL;
		_johnScript.changeTexture (_selectedChild.grouped, _selectedChild.order.ToString ());
		
		checkWardrobePrice (_selectedChild.grouped, _selectedChild.order.ToString ());
		buyButtonAvail ();
	}
	
	void handlePopUp (Element currEl)
	{
		// Only the "buy" button is handled. popReply is cleared first so that an old answer isn't
		// applied to this purchase.
		if (currEl.grouped == "buy") {
			int money = int.Parse (PlayerPrefs.GetString ("playerMoney"));
			if (money >= _currClothPrice) {
				GameManager.popReply = false;//to clear last click
				GameManager.showPopUp ("Are you sure! \n you would like to make this purchase?", "YES", "NO", string.Empty);
				_currentButton = currEl;
			} else {
				GameManager.showPopUp ("YOU DO NOT HAVE ENOUGH CASH!\n You can go to STORE to buy some! ", string.Empty, string.Empty, "OK");
			}
		}
	}
	
	
	void handleButton (Element currEL)
	{
		//garage confirm buy dialog box
		if (currEL.grouped == "buy") {
			// The counter animates from the old amount. For example, 500 coins and a price of 120
			// store "380", and the display slides from 500 to 380.
			int money = int.Parse (PlayerPrefs.GetString ("playerMoney"));
			_changeInCoins = true;
			_oldCoinAmount = money;
			money -= _currClothPrice;
			
			PlayerPrefs.SetString ("playerMoney", string.Empty + money);
			boughtAnything = true;
			_johnScript.itemBought (_selectedChild.grouped, _selectedChild.order.ToString ());
			
			int clothesBought = PlayerPrefs.GetInt ("costumePurchase");
			clothesBought++;
			PlayerPrefs.SetInt ("costumePurchase", clothesBought);
			PlayerPrefs.Save ();

			// The achievement check runs only on exactly the fifth purchase.
			if (clothesBought == 5) {
				AchievementStatus.checkForAchievement ();
			}
			buyButtonAvail ();
		}
	}
	
	
	void buyButtonAvail ()
	{
		// itemAvailable being true shows the buy button. Otherwise the in-use button replaces it.
		if (_johnScript.itemAvailable (_selectedChild.grouped, _selectedChild.order.ToString ())) {
			_inUseButt.SetActiveRecursively (false);
			_buyButt.SetActiveRecursively (true);
		} else {
			_inUseButt.SetActiveRecursively (true);
			_buyButt.SetActiveRecursively (false);
		}
	}
		
	void checkWardrobePrice (string cloth, string num)
	{
		
		string _currentPrice = "---";
		// Names without an underscore are priced from the XML attribute named cloth plus num:
		// cloth "x" and num "3" read attribute "x3". Other names show "SELECT", a price text of
		// "---" and a price of 0.
		if (!cloth.Contains ("_")) {
			
			XmlDocument xmldoc = new XmlDocument ();
			TextAsset textAsset = (TextAsset)Resources.Load ("Xml/johnWardrobe");
			xmldoc.LoadXml (textAsset.text);
			XmlNode xmlnode = xmldoc.SelectSingleNode ("John/wardrobe");
			_currentPrice = "$" + xmlnode.Attributes.GetNamedItem (cloth + num).Value;
			
			TextMesh instruct = (TextMesh)_buyButt.transform.FindChild ("Race").GetComponent (typeof(TextMesh));
			instruct.text = "BUY";
			_currClothPrice = int.Parse (xmlnode.Attributes.GetNamedItem (cloth + num).Value);
		} else {
			TextMesh instruct = (TextMesh)_buyButt.transform.FindChild ("Race").GetComponent (typeof(TextMesh));
			instruct.text = "SELECT";
			_currClothPrice = 0;
		}
		TextMesh costText = (TextMesh)_buyButt.transform.FindChild ("Price").GetComponent (typeof(TextMesh));
		costText.text = _currentPrice;
	}

	
}
