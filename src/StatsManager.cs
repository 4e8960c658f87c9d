/*
 * Runs the stats page. A vScroll tab bar chooses between an overview panel and a per-bike panel,
 * and each panel's value labels are filled from comma-separated name#value records in PlayerPrefs.
 * Start marks the tab with order 1 as selected in GameInfo.selectedElements, and Reset and
 * handleParent then show the matching panel and refill its labels. A tab whose grouped value is
 * "overview" shows overviewStats. Any other tab shows bikeStats, read from the PlayerPrefs key
 * formed by its grouped value plus "Stats".
 */
using UnityEngine;

public class StatsManager : MonoBehaviour {
	
	Element _elem;
	GameObject _vMeasure;
	Element _selectedParentTab;
	
	GameObject _overStats, _bikeStats;
	
	string _parentType = "vScroll";
	int _hCount;
	
	// Use this for initialization
	void Start () {
		_elem = GameInfo.GetElement(this.gameObject.name);
		
		_overStats = GameObject.Find("overviewStats");
		_bikeStats = GameObject.Find("bikeStats");
		
		foreach(Element temp in GameInfo.elementList){
			if(temp.page == "stats" && temp.type == "vMeasure"){
				// If several stats-page vMeasure elements exist, the last one found is kept.
				_vMeasure = GameObject.Find(temp.name);
			}
		}
			
		_hCount = GameInfo.GetScrollCount(_parentType, _elem.page, _elem.subPart)-1;
		_selectedParentTab = GameInfo.GetElement(_parentType, 1, _elem.page ,_elem.subPart);
		GameInfo.selectedElements.Add(_selectedParentTab);

	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void Reset(){
		Camera.main.transform.position = new Vector3(0, 0, 0);
		Camera.main.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
				
		// The money is saved as a string and must hold a number; an absent key returns an empty
		// string, which float.Parse throws on.
		GameInfo.overviewStats["tCash"] = float.Parse(PlayerPrefs.GetString("playerMoney"));
		GameInfo.writeOverviewStats();
		
		ScrollAdjuster scMove = _vMeasure.GetComponent(typeof(ScrollAdjuster)) as ScrollAdjuster;
		if(scMove._objectToMesure.Count>=1){
			scMove._objectToMesure.Clear();
		}
		
		if(_selectedParentTab.grouped == "overview"){
			// Panels are swapped only when the wanted one is inactive, and the newly shown panel
			// is also added to GameInfo.currentActiveObj.
			if(!_overStats.active){
				_overStats.SetActiveRecursively(true);
				GameInfo.currentActiveObj.Add(_overStats);
				_bikeStats.SetActiveRecursively(false);
			}
			
			// set the labels
			setOverviewStats();
		}else{
			if(!_bikeStats.active){
				_bikeStats.SetActiveRecursively(true);
				GameInfo.currentActiveObj.Add(_bikeStats);
				_overStats.SetActiveRecursively(false);
			}
			// set the labels of the bikeStats -- according to the tab selected
			setBikeStats(_selectedParentTab);
		}
		
	}
	
	void Destroy(){
		
	}
	
	void handleSelection(Element currEL){
		if(currEL.type == _parentType){
			handleParent(currEL);
		}
	}
	
	void handleParent(Element currEL){
		// find out which tab is already on from selectedElement
		// turn the already on tab to off
		int i=0;
		// Removes the first earlier selection with the same type, page and subPart, so the new tab
		// takes the place of the previous one.
		foreach(Element temp in GameInfo.selectedElements){
			if(temp.type == currEL.type && temp.page == currEL.page && temp.subPart == currEL.subPart){
				GameInfo.selectedElements.RemoveAt(i);
				break;
			}
			i++;
		}
		// set the current tab selected to on
		GameInfo.selectedElements.Add(currEL);
		_selectedParentTab = currEL;
		
		
		if(_selectedParentTab.grouped == "overview"){
			if(!_overStats.active){
				_overStats.SetActiveRecursively(true);
				GameInfo.currentActiveObj.Add(_overStats);
				_bikeStats.SetActiveRecursively(false);
			}
			setOverviewStats();
		}else{
			if(!_bikeStats.active){
				_bikeStats.SetActiveRecursively(true);
				GameInfo.currentActiveObj.Add(_bikeStats);
				_overStats.SetActiveRecursively(false);
			}
			setBikeStats(_selectedParentTab);
		}
	}
	
	void setOverviewStats(){
		// first read from player prefs for overview
		string resumePref = PlayerPrefs.GetString("overview");
		// Each record is name#value, where name is a child of overviewStats. Its "value" TextMesh
		// keeps its last space-separated word as a suffix, so "tCash#250" over the text "0 $"
		// becomes "250 $".
		string[] allStat = resumePref.Split(',');
		foreach(string str in allStat){
			string[] stat = str.Split('#'); // stat[0] = the one to find
			GameObject sObj = _overStats.transform.FindChild(stat[0]).gameObject;
			TextMesh tMesh = sObj.transform.FindChild("value").GetComponent(typeof(TextMesh)) as TextMesh;
			string preval = tMesh.text;
			string[] prevals = preval.Split(' ');
			tMesh.text = stat[1] + " " + prevals[prevals.Length-1];
		}
	}
	
	void setBikeStats(Element currBikeEl){
		// first read from player prefs for that tab
		string resumePref = PlayerPrefs.GetString(currBikeEl.grouped+"Stats");
		Debug.Log(currBikeEl.grouped+"Stats");
		Debug.Log(PlayerPrefs.GetString(currBikeEl.grouped+"Stats"));
		// With no saved record for this tab, the fixed list of seven stat names is shown as "--"
		// plus each label's existing suffix.
		if(resumePref != string.Empty){
			string[] allStat = resumePref.Split(',');
			foreach(string str in allStat){
				string[] stat = str.Split('#'); // stat[0] = the one to find
				GameObject sObj = _bikeStats.transform.FindChild(stat[0]).gameObject;
				TextMesh tMesh = sObj.transform.FindChild("value").GetComponent(typeof(TextMesh)) as TextMesh;
				string preval = tMesh.text;
				string[] prevals = preval.Split(' ');
				tMesh.text = stat[1] + " " + prevals[prevals.Length-1];
			}
		}else{
			string allStat = "tLevel#1,tSpeed#0,fHalf#0,fQuad#0,fOct#0,tDist#0,tVict#0";
			string[] stats = allStat.Split(',');
			foreach(string str in stats){
				
				string[] stat = str.Split('#'); // stat[0] = the one to find
				GameObject sObj = _bikeStats.transform.FindChild(stat[0]).gameObject;
				TextMesh tMesh = sObj.transform.FindChild("value").GetComponent(typeof(TextMesh)) as TextMesh;
				string preval = tMesh.text;
				string[] prevals = preval.Split(' ');
				tMesh.text = "-- " + prevals[prevals.Length-1];
			}
		}
	}
}
