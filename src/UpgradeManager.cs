/*
 * Drives the bike upgrade page. Stage tabs (vScroll elements) each own a horizontal list of
 * upgrade items (hChild elements). The selected item's stats, price and buy/equip/install/lock
 * button come from the bikesUpgrade XML and from GameInfo's equipped and available levels for each
 * part. Start selects the first tab and the first item of each tab in GameInfo.selectedElements.
 * Reset must run before handleParent, since it sets the list and image objects that handleParent
 * turns off. Buy and equip go through a confirmation popup: handlePopUp remembers the button, and
 * Update polls GameManager.popReply to finish the action.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class UpgradeManager : MonoBehaviour {

	string parentType = "vScroll";
	string childType = "hChild";
	
	Element _selectedParentTab, _selectedChildTab, _selectedParentImage, _selectedChild;
	/// <summary>
	/// Static, so it is shared by every instance and rebuilt by each Start.
	/// </summary>
	public static List<Element> _upgradeList;
	Element _elem;
	
	GameObject _hMeasure, _vMeasure;
	GameObject _playerMoney;
	
	/// <summary>
	/// True while the coin label is animated from _oldCoinAmount toward the saved balance;
	/// FixedUpdate writes the raw balance only when it is false.
	/// </summary>
	bool _changeInCoins=false;
	float _oldCoinAmount;
	
	GameObject _buyButton, _equipButton, _installButton, _lockButton;
	
	Element _currentButton;
	
	GameObject _powerBar, _weightBar, _gripBar;
	
	/// <summary>
	/// Price of the item last shown by changeParameters, read from index 5 of the bike node's
	/// attribute named by the item's grouped value; buyUpgrade deducts it.
	/// </summary>
	int _currUpgradePrice;
	
	GameObject test;
	
	// Use this for initialization
	void Start () {
		_elem = GameInfo.GetElement(this.gameObject.name);
		
		_playerMoney = GameObject.Find("playerMoneyUpgrade");
		_buyButton = GameObject.Find("bButtonUpgrade");
		_equipButton = GameObject.Find("eButtonUpgrade");
		_installButton = GameObject.Find("iButtonUpgrade");
		_lockButton = GameObject.Find("lButtonUpgrade");
		
		_powerBar= GameObject.Find("powerBarUpgrade");
		_weightBar= GameObject.Find("weightBarUpgrade");
		_gripBar= GameObject.Find("gripBarUpgrade");
		
		_upgradeList = new List<Element>();
		
		foreach (Element temp in GameInfo.elementList){
			if(temp.page == "upgrade"){
				_upgradeList.Add(temp);
				if(temp.type == "hMeasure"){
					_hMeasure = GameObject.Find(temp.name);
				}else if(temp.type == "vMeasure"){
					_vMeasure = GameObject.Find(temp.name);
				}
			}
		}
		
		// find the previously on tab from the selectedList and change it to off
		int j=0;
		// Drops any earlier tab selection for this page and subPart before the tab with order 1 is
		// added.
		foreach(Element temp in GameInfo.selectedElements){
			if(temp.type == parentType && temp.page == _elem.page && temp.subPart == _elem.subPart){
				GameInfo.selectedElements.RemoveAt(j);
				break;
			}
			j++;
		}
		_selectedParentTab = GameInfo.GetElement(parentType, 1 ,_elem.page, _elem.subPart);
		GameInfo.selectedElements.Add(_selectedParentTab);
		
		// For every tab except order 0, the item with order 1 in the list under that tab's grouped
		// value is marked selected, giving each tab a starting item.
		foreach(Element temp in GameInfo.elementList){
			if(temp.type == parentType && temp.order != 0 && temp.page == _elem.page && temp.subPart == _elem.subPart){
				Element child = GameInfo.GetElement(childType,1,_elem.page, temp.grouped);
				GameInfo.selectedElements.Add(child);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// showPopUp does not block. handlePopUp stores _currentButton and clears popReply, and
		// this poll acts once a reply arrives, then resets both so the action runs only once.
		if(GameManager.popReply){
			if( GameManager.popResult){ // if reply is yes
				if(_currentButton.grouped == "buy"){
					buyUpgrade();
				}else if(_currentButton.grouped == "equip"){
					equipUpgrade();
				}
			}
			GameManager.popReply = false;
			_currentButton = null;
		}
		
		if(_changeInCoins){
			float coinAmount  = float.Parse(PlayerPrefs.GetString("playerMoney"));
			// Each frame closes about deltaTime*9 of the gap, roughly 15% at 60 fps, so a balance
			// of 500 falling to 300 shows 470 on the next frame. The animation stops within 3
			// coins of the target.
			_oldCoinAmount = Mathf.Lerp(_oldCoinAmount, coinAmount, Time.deltaTime*9);
			TextMesh tMesh = _playerMoney.transform.FindChild("money").GetComponent(typeof(TextMesh)) as TextMesh;
			tMesh.text = (int)_oldCoinAmount + string.Empty;
			if(coinAmount >= _oldCoinAmount){
				if(coinAmount - _oldCoinAmount < 3)
					_changeInCoins = false;
			}else{
				if(_oldCoinAmount - coinAmount < 3)
					_changeInCoins = false;
			}
		}
	}
	
	void FixedUpdate(){
		if(!_changeInCoins){
			string str  = PlayerPrefs.GetString("playerMoney");
			TextMesh tMesh = _playerMoney.transform.FindChild("money").GetComponent(typeof(TextMesh)) as TextMesh;
			tMesh.text = str;
		}
	}
	
	void Reset(){
		ScrollAdjuster scMove = _hMeasure.GetComponent(typeof(ScrollAdjuster)) as ScrollAdjuster;
		if(scMove._objectToMesure.Count>=1){
			scMove._objectToMesure.Clear();
		}
		scMove = _vMeasure.GetComponent(typeof(ScrollAdjuster)) as ScrollAdjuster;
		if(scMove._objectToMesure.Count>=1){
			scMove._objectToMesure.Clear();
		}
		
		// Order 0 elements stand for a tab's whole item list and its image. They are looked up
		// with the tab's grouped value in the subPart position, which is why the items of that
		// list share that subPart.
		_selectedChildTab = GameInfo.GetElement(childType,0, _elem.page ,_selectedParentTab.grouped);
		_selectedParentImage = GameInfo.GetElement("image", 0, _elem.page, _selectedParentTab.grouped);
		
		GameObject activeObj = GameInfo.objectList[GameInfo.GetObjectListNum(_selectedChildTab)];
		activeObj.SetActiveRecursively(true);
		GameInfo.currentActiveObj.Add(activeObj);
		
		// Finds the list's selected item, which is the entry in GameInfo.selectedElements sharing
		// the list's type, page and subPart; Start adds one for each tab.
		foreach(Element temp in GameInfo.selectedElements){
			if(temp.type == _selectedChildTab.type && temp.page == _selectedChildTab.page && temp.subPart == _selectedChildTab.subPart){
				_selectedChild = temp;
				break;
			}
		}
		
		changeParameters(_selectedChild);
		checkForAvail(_selectedChild);
		
		activeObj = GameInfo.objectList[GameInfo.GetObjectListNum(_selectedParentImage)];
		activeObj.SetActiveRecursively(true);
		GameInfo.currentActiveObj.Add(activeObj);
	}
	
	
	void Destroy(){
		
	}
	
	void handleSelection(Element currEL){
		if(currEL.type == parentType){ // vscroll
			handleParent(currEL);
		}else if(currEL.type == childType){ // hchild
			handleChild(currEL);
		}else if(currEL.type == "button"){
			if(currEL.grouped == "left" || currEL.grouped == "right"){ // stageButtons
				handleStageButton(currEL);
			}else if(currEL.grouped == "buy"){
				handlePopUp(currEL);
			}else if(currEL.grouped == "equip"){
				handlePopUp(currEL);
			}
		}
	}
	
	void handleParent(Element currEL){
		// The horizontal scroll's trigger list is emptied before the list it measures is swapped.
		ScrollAdjuster scMove = _hMeasure.GetComponent(typeof(ScrollAdjuster)) as ScrollAdjuster;
		if(scMove._objectToMesure.Count>=1){
			scMove._objectToMesure.Clear();
		}
		
		// turn of the previous stage
		int i=0;
		foreach(Element temp in GameInfo.selectedElements){
			if(temp.type == currEL.type && temp.page == currEL.page && temp.subPart == currEL.subPart){
				GameInfo.selectedElements.RemoveAt(i);
				break;
			}
			i++;
		}
		
		// select the current stage
		GameInfo.selectedElements.Add(currEL);
		_selectedParentTab = currEL;
		
		// turn off the current list chidl and image gameobjects
		int idx=0;
		// Relies on _selectedChildTab and _selectedParentImage set by an earlier Reset or
		// handleParent; they are null before either runs.
		idx = GameInfo.GetObjectListNum(_selectedChildTab);
		GameObject inActive = GameInfo.objectList[idx];
		inActive.SetActiveRecursively(false);
		idx = GameInfo.GetObjectListNum(_selectedParentImage);
		inActive = GameInfo.objectList[idx];
		inActive.SetActiveRecursively(false);
		
		// switch on the next stage's children
		_selectedChildTab = GameInfo.GetElement(childType,0, _elem.page ,_selectedParentTab.grouped);
		_selectedParentImage = GameInfo.GetElement("image", 0, _elem.page, _selectedParentTab.grouped);
		
		GameObject activeObj = GameInfo.objectList[GameInfo.GetObjectListNum(_selectedChildTab)];
		activeObj.SetActiveRecursively(true);
		GameInfo.currentActiveObj.Add(activeObj);
		
		foreach(Element temp in GameInfo.selectedElements){
			if(temp.type == _selectedChildTab.type && temp.page == _selectedChildTab.page && temp.subPart == _selectedChildTab.subPart){
				_selectedChild = temp;
				break;
			}
		}

		
		changeParameters(_selectedChild);
		checkForAvail(_selectedChild);
		
		activeObj = GameInfo.objectList[GameInfo.GetObjectListNum(_selectedParentImage)];
		activeObj.SetActiveRecursively(true);
		GameInfo.currentActiveObj.Add(activeObj);
	}
	
	void handleChild(Element currEL){
		// find out which child is already on from selectedElement
		// turn the already on child to off
		int i=0;
		foreach(Element temp in GameInfo.selectedElements){
			// Replaces the previous selection in the same list, matched by type, page and subPart.
			if(temp.type == currEL.type && temp.page == currEL.page && temp.subPart == currEL.subPart){
				GameInfo.selectedElements.RemoveAt(i);
				break;
			}
			i++;
		}
		// set the current child selected to on
		GameInfo.selectedElements.Add(currEL);
		_selectedChild = currEL;
		
		changeParameters(_selectedChild);
		checkForAvail(_selectedChild);
	}
	
	
	void handleStageButton(Element currEL){
		// Finds the visible list object by its element name and calls moveBackward for left or
		// moveForward for right.
		GameObject currObj = GameObject.Find(_selectedChildTab.name);
		HorizontalChildAdjuster childAdjuster = currObj.GetComponent(typeof(HorizontalChildAdjuster)) as HorizontalChildAdjuster;
		if(currEL.grouped == "left"){
			childAdjuster.moveBackward();
		}else if(currEL.grouped == "right"){
			childAdjuster.moveForward();
		}
	}
	
	
	void changeParameters(Element currUpgrade){
		
		XmlNode currBikeNode;
		
		XmlDocument upgradeDoc = new XmlDocument(); 
		upgradeDoc.XmlResolver = null;
		TextAsset upgradeTextAsset = (TextAsset)Resources.Load("Xml/bikesUpgrade");
		upgradeDoc.LoadXml(upgradeTextAsset.text);
		
		currBikeNode = upgradeDoc.SelectSingleNode("Bikes/" + GameInfo.currBike);
		
		// bStart holds the bike's base values, and its first three comma-separated fields are
		// power, weight and grip.
		string startingValsTemp = currBikeNode.Attributes.GetNamedItem("bStart").Value;
		string[] startingVals = startingValsTemp.Split(',');
		
		string unlockedValsTemp = currBikeNode.Attributes.GetNamedItem(currUpgrade.grouped).Value;
		string[] unlockedVals = unlockedValsTemp.Split(',');
		
		int tempStartPower = int.Parse(startingVals[0]);
		int tempStartWeight = int.Parse(startingVals[1]);
		int tempStartGrip = int.Parse(startingVals[2]);
		
		// Adds the values of every other part with an equipped level above 0. They are read from
		// the attribute named by that part's list grouped value plus its level, so the preview
		// combines base values, other equipped parts and the candidate item.
		foreach(KeyValuePair<string, int> kv in GameInfo.currUpgEquip){
			if(kv.Key != currUpgrade.subPart && kv.Value > 0){
				Element tempEl = GameInfo.GetElement(currUpgrade.type, 0, currUpgrade.page,kv.Key);
				string othValsTemp = currBikeNode.Attributes.GetNamedItem(tempEl.grouped+kv.Value).Value;
				string[] othVals = othValsTemp.Split(',');
				tempStartPower += int.Parse(othVals[0]);
				tempStartWeight += int.Parse(othVals[1]);
				tempStartGrip += int.Parse(othVals[2]);
			}
		}
		Element currEl = GameInfo.GetElement(currUpgrade.type, 0, currUpgrade.page,currUpgrade.subPart);
		// Example: bStart "10,20,30", one other part adding "3,-1,2" and this item "5,0,1" give
		// power 18, weight 19 and grip 33.
		string toValsTemp = currBikeNode.Attributes.GetNamedItem(currEl.grouped+currUpgrade.order).Value;
		string[] toVals = toValsTemp.Split(',');
		
		tempStartPower += int.Parse(toVals[0]);
		tempStartWeight += int.Parse(toVals[1]);
		tempStartGrip += int.Parse(toVals[2]);
		
		_currUpgradePrice = int.Parse(unlockedVals[5]);
		
		TextMesh tMesh = _buyButton.transform.FindChild("Price").GetComponent(typeof(TextMesh)) as TextMesh;
		tMesh.text = "$"+_currUpgradePrice;
		
		BarStats powerBar = _powerBar.GetComponent(typeof(BarStats)) as BarStats;
		// Each bar gets the current GameInfo value, the previewed value and GameInfo's maximum.
		powerBar.resetBar(GameInfo.currPower, tempStartPower, GameInfo.maxPower);
		
		BarStats weightBar = _weightBar.GetComponent(typeof(BarStats)) as BarStats;
		weightBar.resetBar(GameInfo.currWeight, tempStartWeight , GameInfo.maxWeight);
		
		BarStats gripBar = _gripBar.GetComponent(typeof(BarStats)) as BarStats;
		gripBar.resetBar(GameInfo.currGrip, tempStartGrip, GameInfo.maxGrip);

	}
	
	void checkForAvail(Element currEl){
		// check if current child is greater than and equal to unlocked
		int currEq = GameInfo.currUpgEquip[currEl.subPart];
		int currAv = GameInfo.currUpgAvail[currEl.subPart];
		int cur = currEl.order;
		
		// With equipped 2 and available 3, order 2 shows Install, 3 shows Buy, 1 shows Equip and 4
		// shows Lock. Install is tested first, so it wins when cur equals both levels.
		if(cur <= currAv){ // available
			if(currEq == cur){
				_buyButton.SetActiveRecursively(false);
				_equipButton.SetActiveRecursively(false);
				_lockButton.SetActiveRecursively(false);
				_installButton.SetActiveRecursively(true);
				GameInfo.currentActiveObj.Add(_installButton);
			}else if(cur > currEq && cur == currAv){
				_buyButton.SetActiveRecursively(true);
				GameInfo.currentActiveObj.Add(_buyButton);
				_equipButton.SetActiveRecursively(false);
				_installButton.SetActiveRecursively(false);
				_lockButton.SetActiveRecursively(false);
			}else{
				_buyButton.SetActiveRecursively(false);
				_lockButton.SetActiveRecursively(false);
				_installButton.SetActiveRecursively(false);
				_equipButton.SetActiveRecursively(true);
				GameInfo.currentActiveObj.Add(_equipButton);
			}
		}else{ // not available
			_buyButton.SetActiveRecursively(false);
			_equipButton.SetActiveRecursively(false);
			_installButton.SetActiveRecursively(false);
			_lockButton.SetActiveRecursively(true);
			GameInfo.currentActiveObj.Add(_lockButton);
		}
	}
	
	void handlePopUp(Element currEl){
		if(currEl.grouped == "buy"){
			
			// The cash check happens before the popup; with too little money no button is stored,
			// so Update has nothing to act on.
			int playerMoney = int.Parse(PlayerPrefs.GetString("playerMoney"));
			if(playerMoney >= _currUpgradePrice){
				GameManager.popReply = false;
				GameManager.showPopUp("Are you sure! \n you would like to purchase this upgrade?", "YES", "NO", string.Empty);
				_currentButton = currEl;
			}else{
				GameManager.showPopUp("YOU DO NOT HAVE ENOUGH CASH!\n You can go to STORE to buy some! ", string.Empty, string.Empty, "OK");
			}
		}else if(currEl.grouped == "equip"){
			GameManager.popReply = false;
			GameManager.showPopUp("Are you sure! \n you would like to install this part?", "YES", "NO", string.Empty);
			_currentButton = currEl;
		}
	}
	
	void buyUpgrade(){
		int playerMoney = int.Parse(PlayerPrefs.GetString("playerMoney"));

		_changeInCoins = true;
		// The label animation starts from the balance before the deduction.
		_oldCoinAmount = playerMoney;
		
		playerMoney = playerMoney - _currUpgradePrice;
		
		PlayerPrefs.SetString("playerMoney", string.Empty+playerMoney);
		GameInfo.currUpgEquip[_selectedChild.subPart] = _selectedChild.order;
		// Buying equips the item and opens the next level, so buying order 3 sets equipped to 3
		// and available to 4.
		GameInfo.currUpgAvail[_selectedChild.subPart] = _selectedChild.order+1;
		
		int upgradePurchase = PlayerPrefs.GetInt("upgradePurchase");
		upgradePurchase++;
		PlayerPrefs.SetInt("upgradePurchase", upgradePurchase);
		PlayerPrefs.Save ();
		
		// The achievement check runs only when the saved purchase count reaches exactly 10 or 30.
		if(upgradePurchase == 10 || upgradePurchase == 30){
			AchievementStatus.checkForAchievement();
		}
		
		checkForAvail(_selectedChild);
		// readBikeUpgradedData runs before changeParameters, which reads GameInfo's current power,
		// weight and grip for the bars.
		GameInfo.readBikeUpgradedData(GameInfo.currBike);
		changeParameters(_selectedChild);
		GameInfo.writeAvailUpgrade(GameInfo.currBike);
	}
	
	void equipUpgrade(){
		// Equipping changes only the equipped level; money and the available level stay as they
		// are.
		GameInfo.currUpgEquip[_selectedChild.subPart] = _selectedChild.order;
		checkForAvail(_selectedChild);
		GameInfo.readBikeUpgradedData(GameInfo.currBike);
		changeParameters(_selectedChild);
		GameInfo.writeAvailUpgrade(GameInfo.currBike);
	}
}
