/*
 * Drives the menu scene. Awake seeds PlayerPrefs defaults on first run, credits any pending race
 * prize, advances career progress after a win, posts the money total to a score server when a
 * tableId exists, and loads the current bike's data into GameInfo. Start hides the pop-up, reads
 * the sound settings and picks the starting page. The first Update then deactivates everything not
 * on that page and resets its manager object, and handleCommon switches pages after that.
 * showPopUp and the static popReply/popResult flags carry the quit confirmation between the pop-up
 * and Update.
 */
using UnityEngine;

public class GameManager : MonoBehaviour 
{
	
	/// <summary>
	/// Found by name in Start, so showPopUp and Update rely on Start having run first.
	/// </summary>
	public static GameObject popUP = null;
	
	private string currentPage;
	private int winPrize;
	/// <summary>
	/// Update reads popReply and popResult only while backKey is set, and a true popResult then
	/// quits the game.
	/// </summary>
	public static bool popResult;
	public static bool popReply;
	/// <summary>
	/// Set only when the quit pop-up is opened from the back key, so only a reply to that pop-up
	/// can lead to quitting.
	/// </summary>
	private static bool backKey;
	
	private WWW earnSubmit;
	/// <summary>
	/// True once submitEarnings has started a request, after which Update polls earnSubmit.
	/// </summary>
	private bool _dataSent;
	
	private void Awake()
	{
		// GetInt returns 0 for a missing key, so this block runs only until firstTimeUse is set to
		// 1 at its end.
		if(PlayerPrefs.GetInt ("firstTimeUse") == 0)
		{
			PlayerPrefs.SetInt ("activeStage", 1);
			PlayerPrefs.SetInt ("activeRace", 1);
			PlayerPrefs.SetInt ("sfxState",1);
			PlayerPrefs.SetInt ("musicState",1);
			PlayerPrefs.SetInt ("vibrateState",1);
			PlayerPrefs.SetInt ("shakeState",0); //false
			PlayerPrefs.SetString("currBike","bike1");
			PlayerPrefs.SetString("playerMoney","0");
			PlayerPrefs.SetInt("upgradePurchase",0);
			PlayerPrefs.SetInt("costumePurchase",0);
			PlayerPrefs.SetInt("bikePurchase",0);
			AchievementStatus.setPlayerPrefs();
			// These saved strings are comma-separated entries whose fields are split by '#'.
			PlayerPrefs.SetString("bike1Upg","engine#0#1,turbo#0#1,trans#0#1,ecu#0#1,nitro#0#1,wheels#0#1,frame#0#1");
			PlayerPrefs.SetString("overview","tSpeed#0,tBikes#1,tDist#0,tCash#300,fHalf#0,fQuad#0,fOct#0,tRaces#0,tVict#0");
			PlayerPrefs.SetString("bike1Stats","tLevel#1,tSpeed#0,fHalf#0,fQuad#0,fOct#0,tDist#0,tVict#0");
			PlayerPrefs.SetString("johnWardrobe","helmetMesh#HEL_1#helmet_1,shirtMesh#U_1#shirt_1,jacketMesh#U_0#jacket_2,pantsMesh#L_1#pants_2,shoesMesh_obj#S_1#shoes_1,glovesMesh_obj#H_0#gloves_1,shadesMesh#F_1#shades_1,watchMesh#H_0#extra_2,armPadMesh_obj#AP_0#extra_1,kneePadMesh_obj#KP_0#extra_1");
			PlayerPrefs.SetString("achievement","begin#0,tutorial#0,hardcore#0,winStreak#0,shiftExp#0,lookG#0,all#0,dazz#0,raceM#0,upgSp#0,halfway#0,bikeLover#0,bikeEnth#0");
			PlayerPrefs.SetInt ("firstTimeUse",1);
		}
		
		//Submit Player's earning back to server
		_dataSent = false;
		GameInfo.tableName = "John";
		GameInfo.tableId = PlayerPrefs.GetString("tableId");
		GameInfo.playerName = PlayerPrefs.GetString("playerName");		
		// Parse succeeds on the first run because playerMoney is seeded as "0" above.
		GameInfo.playerMoney = int.Parse(PlayerPrefs.GetString("playerMoney"));
		
		//Check if player complete and won the race
		//Unlock next level/stage
		string prizeStr = PlayerPrefs.GetString("winPrize");
		
		// winPrize holds a pending prize, and it is cleared once added so that a reload does not
		// pay it twice. For example, money 300 and a prize of 50 save 350.
		if(prizeStr != string.Empty)
		{
			winPrize = int.Parse(prizeStr);
			GameInfo.playerMoney += winPrize;
			PlayerPrefs.SetString("winPrize", string.Empty);
			PlayerPrefs.SetString("playerMoney",GameInfo.playerMoney.ToString());
			PlayerPrefs.Save();//ensure data saved in disk
		}
		
		//Check status of race
		if(PlayerPrefs.GetString("raceMode") == "career")
		{
			string raceResult = PlayerPrefs.GetString("raceResult");
			
			if(raceResult == "win")
			{
				int activeStage = PlayerPrefs.GetInt("activeStage");
				int activeRace = PlayerPrefs.GetInt("activeRace");
				int currentStage = PlayerPrefs.GetInt("currentStage");
				int currentRace = PlayerPrefs.GetInt("currentRace");
				
				// Progress advances only when the race just won is the furthest one unlocked, so
				// replaying an earlier race changes nothing.
				if(activeStage == currentStage && activeRace == currentRace)
				{
					// Races run from 1 to 10 within each stage. For example, stage 3 race 10
					// becomes stage 4 race 1, and stage 10 race 10 becomes stage 11 race 11.
					if(activeRace < 10)
					{
						activeRace++;
					}
					else if(activeRace == 10 && activeStage < 10)
					{
						activeRace = 1;
						activeStage++;
					}
					else if(activeRace == 10 && activeStage == 10)
					{
						activeRace++;
						activeStage++;
					}
					
					PlayerPrefs.SetInt("activeStage",activeStage);
					PlayerPrefs.SetInt("activeRace",activeRace);
				}
				
				// raceResult is cleared even when no progress was made, so the same win is not
				// counted again on the next load.
				PlayerPrefs.SetString("raceResult",string.Empty);
				PlayerPrefs.Save();//ensure data saved in disk
			}
		}
		
		// Earnings are submitted only for players with a stored tableId.
		if(GameInfo.tableId != string.Empty)
		{
			submitEarnings();
		}
		
		//Check current bike
		GameInfo.currBike = PlayerPrefs.GetString("currBike");
		GameInfo.readAvailUpgrade(GameInfo.currBike);//load available upgrades of bike
		GameInfo.readBikeUpgradedData(GameInfo.currBike);
		GameInfo.readOverviewStats();
		GameInfo.readCurrBikeStats(GameInfo.currBike);		
		Camera.mainCamera.animation.Play();
		
		IABInit();
	}

	private bool _firstTime = true;
	
	void Start() {
		
		//Get Pop Up
		popUP = GameObject.Find("popUP");
		// Hidden at once, and showPopUp reactivates it.
		popUP.SetActiveRecursively(false);
		
		if(PlayerPrefs.GetInt("sfxState")== 1) {
			GameInfo.sfx = true;
		} else {
			GameInfo.sfx = false;
		}

		if(PlayerPrefs.GetInt("musicState")== 1) {
			GameInfo.music = true;
		} else {
			GameInfo.music = false;
		}
		
		if(GameInfo.music)
		{
			SoundHandler soundH = (SoundHandler)Camera.mainCamera.GetComponent(typeof(SoundHandler));	
			soundH.menuBG.Play();
		}
		
		//Check the current stage
		if(PlayerPrefs.GetString("raceMode") == "career")
		{
			// A return from a career race opens the career page with the camera animation stopped
			// and the camera reset. raceMode is switched back to quick so the next load starts at
			// home.
			currentPage = "career";
			Camera.mainCamera.animation.Stop();
			Camera.main.transform.position = Vector3.zero;
			Camera.main.transform.localRotation = Quaternion.Euler(Vector3.zero);		
			PlayerPrefs.SetString("raceMode","quick");	
		}
		else
		{
			currentPage = "home";
		}
		
		//Insert default selected element
		if(currentPage == "career")
		{
			GameInfo.selectedElements.Add(GameInfo.GetElement("CareerButton"));
		}
		else
		{
			GameInfo.selectedElements.Add(GameInfo.GetElement("HomeButton"));
		}
		if(GameObject.Find("addNetwork") != null)
		{
			GameObject.Find("addNetwork").SendMessage("createBanner");
		}
	}
	
	void Update() 
	{
		
		// Runs once, on the first frame after Start has set currentPage. Elements on other pages,
		// except common ones, are deactivated, and so are sub-parts of this page. The remaining
		// elements are recorded in currentActiveObj.
		if(_firstTime)
		{
			//select elements
			
			GameObject mgr = null;			
			
			for (int i = 0; i < GameInfo.elementList.Count; i++) 
			{
				Element el = GameInfo.elementList[i];
				
				if (el.page != "common" && el.page != currentPage) 
				{
					GameObject go = GameInfo.objectList[i];
					go.SetActiveRecursively(false); // not this page so deactivate
				} 
				else if (el.page == currentPage) 
				{
					if (el.subPart != string.Empty) 
					{
						GameObject go = GameInfo.objectList[i];
						go.SetActiveRecursively(false);					
					} 
					else 
					{
						GameObject go = GameInfo.objectList[i];
						
						if(go.name.Contains("Manager"))
							mgr = go;
						
						GameInfo.currentActiveObj.Add(go);
					}
				}
			}
			// Needs an element on the page whose name contains Manager, otherwise mgr is still
			// null here.
			mgr.SendMessage("Reset");
			_firstTime = false;
		}
		
		if(_dataSent && earnSubmit.isDone)
		{
			Debug.Log("Earnings Submitted");		
		}
		
		// The back key is ignored while InputManager.camMove is set, and also while the pop-up is
		// already open.
		if(!InputManager.camMove)
		{
			if(Input.GetKeyDown(KeyCode.Backspace)||Input.GetKeyDown(KeyCode.Escape))
			{
				if(!popUP.active)
				{
					popReply = false;
					showPopUp("Do you really want to quit this game?", "YES", "NO", string.Empty);
					backKey = true;
				}
			}
		}
		
		if(popReply && backKey)
		{
			if(popResult)
			{
				PlayerPrefs.Save(); //ensure data saved in disk			
				Application.Quit();
			}
			popReply = false;
			backKey = false;
		}
	}

	/// <summary>
	/// Switches to page grouped. It sends Destroy to the current page's managers, deactivates their
	/// objects and unloads unused assets. It then activates the new page's top-level elements and
	/// sends Reset to its manager, which, as in the first Update, must exist on that page.
	/// </summary>
	public static void handleCommon(string grouped) {
		
		PlayerPrefs.SetString("raceMode","quick");
		Camera.main.transform.position = Vector3.zero;
		Camera.main.transform.localRotation = Quaternion.Euler(Vector3.zero);
		
		foreach (GameObject go in GameInfo.currentActiveObj) {
			if(go.name.Contains("Manager"))
				go.SendMessage("Destroy");
			go.SetActiveRecursively(false);
		}
		GameInfo.currentActiveObj.Clear();
		Resources.UnloadUnusedAssets();
		
		GameObject mgr = null;
		
		for (int i = 0; i <= GameInfo.elementList.Count - 1; i++) 
		{
			Element el = GameInfo.elementList[i];
		
			if (el.page == grouped && el.subPart == string.Empty ) 
			{
				GameObject go = GameInfo.objectList[i];
				go.SetActiveRecursively(true);
				GameInfo.currentActiveObj.Add(go);
				
				if(go.name.Contains("Manager"))
					mgr = go;
			}
		}
		mgr.SendMessage("Reset");

		//call interstatial ad
		if(grouped == "johnCustom" || grouped == "upgrade")
		{
			CallInterstatialAD();
		}
	}

	public void submitEarnings()
	{
		// The request is started here and not awaited, and Update checks earnSubmit.isDone later.
		// The value sent is the money total after Awake has added any prize.
		earnSubmit = new WWW("http://scores.example/CommonBoard/scoreManager.php?action=highest&tableName="+GameInfo.tableName+"&fid=0&uid="+GameInfo.tableId+"&value="+GameInfo.playerMoney);
		_dataSent = true;
	}
	
	//**********************************************************************
	//For Ad Display
	public static void CallInterstatialAD()
	{
		// Calls into Java through the current Unity activity, and the using blocks dispose the JNI
		// references.
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		using (AndroidJavaObject leadboltmanager = new AndroidJavaObject ("com.unity3d.wrapper.i.IWrapper",currentActivity))
		{
			leadboltmanager.Call ("loadLeadboltAds","YOUR_LEADBOLT_AD_ID",0);
		}
	}
	//**********************************************************************
	public static void showPopUp(string msg, string accept, string deny, string ok)
	{
		// Activating recursively first re-shows any buttons hidden by an earlier call. An empty
		// accept, deny or ok then hides that button, and any other text becomes its label. The
		// quit prompt passes an empty ok, so only yes and no stay visible.
		popUP.SetActiveRecursively(true);
		
		TextMesh pTxt = (TextMesh)popUP.transform.FindChild("popUpBox").FindChild("txt").GetComponent(typeof(TextMesh));
		pTxt.text = msg;
				
		if(accept != string.Empty)
		{
			pTxt = (TextMesh)popUP.transform.FindChild("yesButton").FindChild("txt").GetComponent(typeof(TextMesh));
			pTxt.text = accept;
		}
		else
		{
			popUP.transform.FindChild("yesButton").gameObject.SetActiveRecursively(false);	
		}
		
		if(deny != string.Empty)
		{
			pTxt = (TextMesh)popUP.transform.FindChild("noButton").FindChild("txt").GetComponent(typeof(TextMesh));
			pTxt.text = deny;
		}
		else
		{
			popUP.transform.FindChild("noButton").gameObject.SetActiveRecursively(false);	
		}
		
		if(ok != string.Empty)
		{
			pTxt = (TextMesh)popUP.transform.FindChild("okButton").FindChild("txt").GetComponent(typeof(TextMesh));
			pTxt.text = ok;
		}
		else
		{
			popUP.transform.FindChild("okButton").gameObject.SetActiveRecursively(false);	
		}		
	}
	
	public void IABInit()
	{	
		string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		// Initialises the in-app billing plugin with the license key, and it is called at the end
		// of Awake.
		IABAndroid.init (key);
	}
	
	public void QueryInventory_IOS()
	{
	}
}
