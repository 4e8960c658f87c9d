/*
 * Keeps achievement progress as name-to-status pairs, read from and written back to the
 * "achievement" preference. It checks counters kept in other preferences to unlock entries and
 * shows a pop-up when any unlock. Awake builds the static dictionaries and Start finds and hides
 * the pop-up. checkForAchievement must run after both, because it writes through achievementList
 * and popUp. Update hides the pop-up once the shared timer runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementStatus : MonoBehaviour {
	private Element _elem;
	public static Dictionary<string,int> achievementList;
	public static Dictionary<string,GameObject> achievementGameObjList;
	/// <summary>
	/// Names found unlockable in the current check; they are collected first because changing
	/// achievementList inside its own foreach would break the enumeration.
	/// </summary>
	static List<string> toBeUnlocked;
	static GameObject popUp;
	static bool showPopUp;
	/// <summary>
	/// Seconds left before Update hides the pop-up; each unlock sets it to 3.
	/// </summary>
	static float timer = 2.0f;
	// Use this for initialization
	void Awake () {
		toBeUnlocked = new List<string>();
		achievementList = new Dictionary<string, int>();
		achievementGameObjList = new Dictionary<string, GameObject>();
		readAchievements();
	}
	
	void Start () {
		_elem = GameInfo.GetElement(gameObject.name);
		popUp = GameObject.Find("achievePopUpBg");
		popUp.SetActiveRecursively(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(showPopUp){
			timer-=Time.deltaTime;
			if(timer<=0.0f){
				showPopUp = false;
				popUp.SetActiveRecursively(false);
			}
		}	
	}
	
	public static void readAchievements()
	{
		achievementList.Clear();
		achievementGameObjList.Clear();
		// Each comma-separated entry is name#status, such as "begin#0,tutorial#1"; the name keys
		// both dictionaries, so a repeated name makes Add throw.
		string[] dataArray = PlayerPrefs.GetString("achievement").Split(',');
		for(int i=0; i<dataArray.Length; i++)
		{
			string data = dataArray[i];
			string[] achievenameAndStatus = data.Split('#');
			achievementList.Add(achievenameAndStatus[0], int.Parse(achievenameAndStatus[1]));
			string achieveObj = "achieve"+(i+1);
			GameObject go = GameObject.Find(achieveObj);
			achievementGameObjList.Add(achievenameAndStatus[0], go);
		}
	}
	
	public static void writeAchievements()
	{
		string data = string.Empty;
		foreach(KeyValuePair<string,int> pair in achievementList){
			string achieve = pair.Key+"#"+pair.Value;
			data+=achieve+",";
		}
		// Removes the comma left after the last entry, giving back the same name#status list that
		// readAchievements parses.
		data = data.Substring(0,data.Length-1);
		PlayerPrefs.SetString("achievement",data);
		PlayerPrefs.Save();
	}

	//Important : Player pref set here - upgradePurchase ; costumePurchase ; bikePurchase
	public static void setPlayerPrefs(){
		// Resets the purchase counters read by checkForAchievement: the upgrade and costume counts
		// to 0 and the bike count to 1.
		PlayerPrefs.SetInt("upgradePurchase",0);
		PlayerPrefs.SetInt("costumePurchase",0);
		PlayerPrefs.SetInt("bikePurchase",1);
	}
	
	/// <summary>
	/// Only entries still at status 0 are tested, and each name has its own preference counter and
	/// threshold; for example, an upgradePurchase of 12 unlocks hardcore (10 or more) but not upgSp
	/// (30 or more).
	/// </summary>
	public static void checkForAchievement(){
		toBeUnlocked.Clear();
		foreach(KeyValuePair<string,int> pair in achievementList){
			if(pair.Value == 0){
				if(pair.Key == "begin"){
					//if atleast race is won - as reward is available
					int firstRace = PlayerPrefs.GetInt("firstRace");
					if(firstRace>0){
						toBeUnlocked.Add(pair.Key);
					}
				}
				else if(pair.Key == "tutorial"){
					int tut = PlayerPrefs.GetInt("Tutorial");
					if(tut > 0){
						toBeUnlocked.Add(pair.Key);
					}
				}
				else if(pair.Key == "hardcore"){
					int upgc = PlayerPrefs.GetInt("upgradePurchase");
					if(upgc >= 10){
						toBeUnlocked.Add(pair.Key);
					}
				}
				else if(pair.Key == "winStreak"){
					int wStreak = PlayerPrefs.GetInt("streak");
					if(wStreak >= 5){
						toBeUnlocked.Add(pair.Key);
					}
				}
				else if(pair.Key == "shiftExp"){
					int sExp = PlayerPrefs.GetInt("perfectShift");
					if(sExp >= 10){
						toBeUnlocked.Add(pair.Key);
					}
				}
				else if(pair.Key == "lookG"){
					int cosPurch = PlayerPrefs.GetInt("costumePurchase");
					if(cosPurch >= 5){
						toBeUnlocked.Add(pair.Key);
					}
				}
				else if(pair.Key == "all"){
					// all and halfway read the same activeStage counter, so a stage of 11 or more
					// unlocks both in one pass.
					int activeStage = PlayerPrefs.GetInt("activeStage");
					if(activeStage >= 11){
						toBeUnlocked.Add(pair.Key);
					}
				}
				else if(pair.Key == "dazz"){
					int perfectRow = PlayerPrefs.GetInt("perfectRow");
					if(perfectRow >= 5){
						toBeUnlocked.Add(pair.Key);
					}
				}
				else if(pair.Key == "raceM"){
					int quickComplete = PlayerPrefs.GetInt("quickComplete");
					if(quickComplete >= 100){
						toBeUnlocked.Add(pair.Key);
					}
				}
				else if(pair.Key == "upgSp"){
					int purch = PlayerPrefs.GetInt("upgradePurchase");
					if(purch >= 30){
						toBeUnlocked.Add(pair.Key);
					}
				}
				else if(pair.Key == "halfway"){
					int activeStage = PlayerPrefs.GetInt("activeStage");
					if(activeStage >= 6){
						toBeUnlocked.Add(pair.Key);
					}
				}
				else if(pair.Key == "bikeLover"){
					int bikePurchase = PlayerPrefs.GetInt("bikePurchase");
					if(bikePurchase >= 5){
						toBeUnlocked.Add(pair.Key);
					}
				}
				else if(pair.Key == "bikeEnth"){
					int bikePurchase = PlayerPrefs.GetInt("bikePurchase");
					if(bikePurchase >= 11){
						toBeUnlocked.Add(pair.Key);
					}
				}
			}
		}
		foreach(string ach in toBeUnlocked){
			achievementList[ach] = 1;
		}
		// One unlock shows its name and description, while several show only the count, such as "3
		// achievements are completed !"; both restart the three-second timer.
		if(toBeUnlocked.Count==1){
			setAchievementName(toBeUnlocked[0]);
			showPopUp = true;
			timer = 3.0f;
			popUp.SetActiveRecursively(true);
		}else if(toBeUnlocked.Count>1){
			setMultiAchievement(toBeUnlocked.Count);
			showPopUp = true;
			timer = 3.0f;
			popUp.SetActiveRecursively(true);
		}
		toBeUnlocked.Clear();
		// Saved even when nothing unlocked, so the preference matches achievementList after every
		// check.
		writeAchievements();
	}
	
	static void setAchievementName(string achieve){
		// The achievement object is switched on while its name and desc child texts are read, then
		// switched off again before the text goes into the pop-up; the multi line is cleared so
		// only the single result shows.
		achievementGameObjList[achieve].SetActiveRecursively(true);
		TextMesh t = (TextMesh)achievementGameObjList[achieve].transform.FindChild("name").GetComponent(typeof(TextMesh));
		string name = t.text;
		t = (TextMesh)achievementGameObjList[achieve].transform.FindChild("desc").GetComponent(typeof(TextMesh));
		string desc = t.text;
		achievementGameObjList[achieve].SetActiveRecursively(false);
		t = (TextMesh)popUp.transform.FindChild("name").GetComponent(typeof(TextMesh));
		t.text = name;
		t = (TextMesh)popUp.transform.FindChild("desc").GetComponent(typeof(TextMesh));
		t.text = desc+" is Completed !";
		t = (TextMesh)popUp.transform.FindChild("multi").GetComponent(typeof(TextMesh));
		t.text = string.Empty;
	}
	
	static void setMultiAchievement(int num){
		TextMesh t = (TextMesh)popUp.transform.FindChild("multi").GetComponent(typeof(TextMesh));
		t.text = num+" achievements are completed !";
		t = (TextMesh)popUp.transform.FindChild("desc").GetComponent(typeof(TextMesh));
		t.text = string.Empty;
		t = (TextMesh)popUp.transform.FindChild("name").GetComponent(typeof(TextMesh));
		t.text = string.Empty;
	}
}
