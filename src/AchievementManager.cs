/*
 * Links each achievement name saved in the "achievement" preference to a scene object. On Reset,
 * it restores the camera and the John figure and clears the scroll measure list. It then sends
 * each achievement object an enableLock message based on its status in
 * AchievementStatus.achievementList. Both classes parse the same preference in the same order, so
 * their dictionaries share keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementManager : MonoBehaviour {
	private Element _elem;
	private string parentType = "vScroll";
	private GameObject _vMeasure;
	/// <summary>
	/// Filled in Start; checkForUnlockedAchievements looks up every key of
	/// AchievementStatus.achievementList here, so both must hold the same names.
	/// </summary>
	public static Dictionary<string,GameObject> achieveMappingList;
	// Use this for initialization
	void Start () {
		_elem = GameInfo.GetElement(gameObject.name);
		foreach(Element EL in GameInfo.elementList){
			if(EL.page == "achieve" && EL.type == "vMeasure"){
				_vMeasure = GameObject.Find(EL.name);
			}
		}
		achieveMappingList = new Dictionary<string, GameObject>();
		readAchievementsMapping();
	}
	
	public static void readAchievementsMapping()
	{
		achieveMappingList.Clear();
		string[] dataArray = PlayerPrefs.GetString("achievement").Split(',');
		for(int i=0; i<dataArray.Length; i++)
		{
			string data = dataArray[i];
			string[] achievenameAndStatus = data.Split('#');
			// The i-th saved entry maps to the object named achieve(i+1): for
			// "begin#0,tutorial#1", begin maps to achieve1 and tutorial to achieve2.
			string achieveObj = "achieve"+(i+1);
			GameObject go = GameObject.Find(achieveObj);
			achieveMappingList.Add(achievenameAndStatus[0], go);
		}
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	void Reset(){
		Camera.main.transform.position = new Vector3(0,0,0);
		Camera.main.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		ScrollAdjuster _sc = _vMeasure.GetComponent(typeof(ScrollAdjuster)) as ScrollAdjuster;
		if(_sc._objectToMesure.Count>=1){
			_sc._objectToMesure.Clear();
		}
		GameInfo.John.transform.position = new Vector3(1.38f,-1.002f,4.783f);
		GameInfo.John.transform.rotation = Quaternion.Euler(new Vector3(0,214.83f,0));
		GameInfo.John.SetActiveRecursively(true);
		GameInfo.John.SendMessage("repairWardrobe");
		
		checkForUnlockedAchievements();
	}
	
	void Destroy(){
		GameInfo.John.SetActiveRecursively(false);
	}
	
	void handleSelection(Element currEL){
		if(currEL.type == parentType){
			handleParent(currEL);
		}
	}
	
	void handleParent(Element currEL){
	}
	
	void checkForUnlockedAchievements(){
		foreach(KeyValuePair<string,int> pair in AchievementStatus.achievementList){
			// Status 0 sends false, and any other status sends true.
			if(pair.Value == 0){
				achieveMappingList[pair.Key].SendMessage("enableLock",false);
			}else{
				achieveMappingList[pair.Key].SendMessage("enableLock",true);
			}
		}
	}
	
}
