/*
 * Drives the home screen. Start looks up the stat bars, the money display and the common page
 * manager. FixedUpdate copies the stored playerMoney string into the money text every physics
 * step, and every five seconds it lights up GameInfo.John and then the bike. Reset spawns the home
 * prefab and, if one is chosen, the current bike, places John and refreshes the stat bars. Destroy
 * removes them again. handleButton starts a quick race, or re-adds the leaderboard or stats common
 * button to GameInfo.selectedElements and forwards it to the common page manager.
 */
using UnityEngine;
using System.Collections;

public class HomeManager : MonoBehaviour
{
	Element 			_elem;
	GameObject			_home;
	GameObject			_currentBike;
	Element				_leaderButt;
	Element				_statsButt;
	AsyncOperation 		loadOp;
	GameObject			commonPageManager;
	GameObject			_playerMoney;
	GameObject			_powerBar;
	GameObject			_weightBar;
	GameObject			_gripBar;
	float				_blinkTime;
	void Start ()
	{
		_elem = GameInfo.GetElement(gameObject.name);

		_leaderButt = GameInfo.GetElement("leaderCommonButton");
		_statsButt = GameInfo.GetElement("statsCommonButton");

		// Leaderboard and stats selections are forwarded to this object, the manager element of
		// the common page.
		commonPageManager = GameObject.Find(GameInfo.GetElement("manager",0,"common",string.Empty).name);
		
		_powerBar = GameObject.Find("powerBarHome");
		_weightBar = GameObject.Find("weightBarHome");
		_gripBar = GameObject.Find("gripBarHome");
		_playerMoney = GameObject.Find("playerMoneyHome");
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	void	FixedUpdate()
	{
		string	playerMoney = PlayerPrefs.GetString("playerMoney");

		// Relies on Start having found playerMoneyHome. The child lookup runs again on every
		// physics step.
		TextMesh moneyMesh = _playerMoney.transform.FindChild("money").GetComponent(typeof(TextMesh)) as TextMesh;
		moneyMesh.text = playerMoney;

		_blinkTime += Time.deltaTime;

		// At a 0.02 s fixed step, about 250 steps pass before this fires. The counter then drops
		// to 0, so any time beyond 5 seconds is discarded.
		if(_blinkTime > 5)
		{
			JohnLightUp();
			_blinkTime = 0;
		}
	}
	void	Reset()
	{
		_home = (GameObject)Instantiate(Resources.Load("UI/Prefab/Home"),new Vector3(-3.142f,-1.09f,5.704f), Quaternion.Euler(new Vector3(0,155.34f,0)));


		string currBike = PlayerPrefs.GetString("currBike");
		
		// An empty currBike means no bike is chosen, so no bike model is spawned and John stands
		// at a different spot. A bike named X loads the resource BikesHome/XBH.
		if(currBike != string.Empty)
		{
			_currentBike = (GameObject)Instantiate(Resources.Load("BikesHome/" + currBike+ "BH"),new Vector3(-0.51f,-1.08f,6.17f), Quaternion.Euler(new Vector3(0,218.87f,0)));
	
			GameInfo.John.transform.position = new Vector3(0.19f,-1.07f,5.129f);
			GameInfo.John.transform.rotation = Quaternion.Euler(new Vector3(0,200.83f,0));
		}
		else
		{
			GameInfo.John.transform.position = new Vector3(-0.41f,-1.14f,2.8f);
			GameInfo.John.transform.rotation = Quaternion.Euler(new Vector3(0,179.83f,0));
		}
		GameInfo.John.SetActiveRecursively(true);
		GameInfo.John.SendMessage("repairWardrobe");
		changeBikeParameters();
	}
	void	Destroy()
	{
		Destroy(_home);
		_home = null;

		// BikeLightUp checks _currentBike for null, so clearing it here stops later light-ups on
		// the removed bike.
		Destroy(_currentBike);
		_currentBike = null;

		GameInfo.John.SetActiveRecursively(false);
	}
	void	handleSelection(Element currEL)
	{
		if(currEL.type == "button")
		{
			handleButton(currEL);
		}
		
	}
	void	handleParent(Element currEL)
	{
	}
	void	handleChild(Element currEL)
	{
	}
	void	handleButton(Element currEL)
	{
		if(currEL.grouped == "quick")
		{
			// Without a chosen bike a quick-race press does nothing. Save writes the race
			// preferences before the scene change.
			if(PlayerPrefs.GetString("currBike") != string.Empty)
			{
				PlayerPrefs.SetString("raceMode","quick");
				PlayerPrefs.SetString("goTo","GAMEPLAY");
				PlayerPrefs.Save();
				Application.LoadLevel("loading");
			}
		}
		else if(currEL.grouped == "lead")
		{
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				// With no network only the popup appears, and the selection list is left
				// untouched.
				GameManager.showPopUp("No internet Connectivity!",string.Empty, string.Empty ,"OK");
			}
			else
			{
				int		index = 0;
				
				if(		GameInfo.selectedElements.Count > 0 )
				{
					// Removes the first entry that matches the leader button's type, page and
					// subPart. The break is required because the next foreach step after RemoveAt
					// would fail on the changed list. index tracks the position that is removed.
					foreach(Element elem in GameInfo.selectedElements)
					{
						
						if(		(elem.type == _leaderButt.type) && (elem.page == _leaderButt.page) && (elem.subPart == _leaderButt.subPart)	)
						{
							GameInfo.selectedElements.RemoveAt(index);
							break;
						}
						index++;
					}
				}	
				// The button is appended and forwarded only when its element type is button.
				if(( _leaderButt.type == "button") )
				{
					GameInfo.selectedElements.Add(_leaderButt);
					commonPageManager.SendMessage("handleSelection",_leaderButt);
				}
			}
		}
		else if(currEL.grouped == "stats")
		{
			
			int		index = 0;
			
			if(		GameInfo.selectedElements.Count > 0 )
			{
				// Same removal as for the leaderboard, matched against the stats button.
				foreach(Element elem in GameInfo.selectedElements)
				{
					
					if(		(elem.type == _statsButt.type) && (elem.page == _statsButt.page) && (elem.subPart == _statsButt.subPart)	)
					{
						GameInfo.selectedElements.RemoveAt(index);
						break;
					}
					index++;
				}
			}	
			if(( _statsButt.type == "button") )
			{
				GameInfo.selectedElements.Add(_statsButt);
				commonPageManager.SendMessage("handleSelection",_statsButt);
			}
		}
	}
	IEnumerator	level()
	{
		loadOp = Application.LoadLevelAsync("GAMEPLAY");
		// Waits until the asynchronous GAMEPLAY load completes, then logs.
		yield return loadOp;
		Debug.Log("yo");
	}
	void	changeBikeParameters()
	{
		BarStats	powerScript = _powerBar.GetComponent(typeof(BarStats)) as BarStats;
		
		// Each bar gets the current value twice, plus the maximum from GameInfo.
		powerScript.resetBar(GameInfo.currPower,GameInfo.currPower,GameInfo.maxPower);
		
		BarStats	weightScript = _weightBar.GetComponent(typeof(BarStats)) as BarStats;
		
		weightScript.resetBar(GameInfo.currWeight,GameInfo.currWeight,GameInfo.maxWeight);
		
		BarStats	gripScript = _gripBar.GetComponent(typeof(BarStats)) as BarStats;
		
		gripScript.resetBar(GameInfo.currGrip,GameInfo.currGrip,GameInfo.maxGrip);
	}
	void	JohnLightUp()
	{
		GameInfo.John.SendMessage("lightUp");

		// The bike lights up 1.5 seconds after John.
		Invoke("BikeLightUp",1.5f);
}
	void	BikeLightUp()
	{
		if(_currentBike != null)
		{
			_currentBike.SendMessage("lightUp");
		}
	}
}
