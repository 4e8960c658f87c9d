/*
 * Runs the login screen. A Facebook button logs in through the Android plugin, and the success
 * event fetches the user's id and name. The id and access token are then sent to the game server,
 * and Update polls that request. Once the reply carries a UID, readUID saves the table id, player
 * name and next scene to PlayerPrefs and loads the loading scene. Another button skips login under
 * a default name, and Back or Escape opens a quit popup. The private handleSelection takes an
 * Element, matching the message VerticalTabAdjuster sends to its page manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LoginManager : MonoBehaviour {
	public string APP_ID;
	public GameObject popUP;

	private Element _elem;
	private string _token;
	private WWW _register;
	private string _fbid;
	/// <summary>
	/// True only while the authentication request is outstanding; it gates polling in Update.
	/// </summary>
	private bool _dataSent;
	private string _playerName;
	// Use this for initialization
	void Start () {
		_elem = GameInfo.GetElement(gameObject.name);
		_dataSent = false;
		PlayerPrefs.SetString("raceMode","quick");
		popUP = GameObject.Find("popUP");
		// The popup is found by name, replacing any Inspector value, and stays hidden until
		// showPopUp opens it.
		popUP.SetActiveRecursively(false);
		FacebookAndroid.init(APP_ID);
		FacebookManager.loginSucceededEvent += request;
		FacebookManager.customRequestReceivedEvent += getName;
	}
	
	void OnDestroy () {
		FacebookManager.loginSucceededEvent -= request;
		FacebookManager.customRequestReceivedEvent -= getName;
	}
	
	// Update is called once per frame
	void Update () {
		// Polls the registration request each frame and reads the reply once; readUID only leaves
		// the scene when the reply holds a UID, otherwise the player can log in again.
		if(_dataSent)
		{
			if(_register.isDone)
			{
				_dataSent = false;
				readUID(_register.text);
			}
		}
		if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetKeyDown(KeyCode.Escape))
		{
			// The check keeps a second press from reopening the popup over itself.
			if(!popUP.active)
			{
				// An empty OK label hides the OK button, leaving YES and NO.
				showPopUp("Do you really want to quit this game?","YES","NO",string.Empty);
			}
		}
	}
	
	private void Reset() {
	}
	
	private void Destroy() {
	}	

	///////////////////
	// HANDLE FUNCTIONS
	///////////////////
	private void handleSelection( Element currEL ){
		if(currEL.type == "button")
		{
			handleButton(currEL);
		}
		else if (currEL.type == "popUp")
		{
			handlePop(currEL);
		}
	}
	private void handleButton(Element elem)
	{
		if(elem.grouped == "fb")
		{
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				// When offline, login is not attempted and only the OK button is shown.
				showPopUp("No internet Connectivity!",string.Empty,string.Empty,"OK");
				
			}
			else
			{
				FacebookAndroid.login();
			}
			
		}
		else
		{
			// Any button not grouped as fb acts as skip.
			skipLogin();
		}
	}
	private void handlePop(Element currEL){
		// Any popup button closes the popup; only yes quits, so NO and OK just dismiss it.
		popUP.SetActiveRecursively(false);
		
		if(currEL.grouped == "yes")
		{
			Application.Quit();
		}
	}
	private void skipLogin()
	{
		PlayerPrefs.SetString("playerName","John");
		PlayerPrefs.SetString("tableId",string.Empty); 
		PlayerPrefs.SetString("goTo","interface");
		PlayerPrefs.Save ();
		Application.LoadLevel("loading");
	}
	
	 
	private void request()
	{
		_token = FacebookAndroid.getAccessToken();
		Dictionary<string,string> para = new Dictionary<string,string>();
		FacebookAndroid.graphRequest("me", "GET", para);
	}
	private void getName(object val)
	{
		
		Hashtable hash = (Hashtable)val;
		// A reply missing id or name throws here, before sendData runs.
		_fbid = hash["id"].ToString();
		_playerName = hash["name"].ToString();
		sendData();
	}
	private void sendData()
	{
		// The WWW request starts on construction; Update polls it instead of waiting here.
		_register = new WWW("https://game-server.example/GSCommonBoard/userManager.php?action=authenticate"
			+ "&fbid=" + _fbid
			+ "&auth=" + _token);
	    _dataSent = true;
	}
	private void showPopUp(string msg,string accept,string deny, string ok)
	{
		// Recursive activation also re-enables buttons hidden by an earlier call, so each call
		// starts with all three buttons and hides those with empty labels.
		popUP.SetActiveRecursively(true);
		TextMesh tm = popUP.transform.FindChild("popUpBox").FindChild("txt").GetComponent(typeof(TextMesh)) as TextMesh;
		tm.text = msg;
		if(accept != string.Empty)
		{
			tm = popUP.transform.FindChild("yesButton").FindChild("txt").GetComponent(typeof(TextMesh)) as TextMesh;
			tm.text = accept;
		}
		else
		{
			popUP.transform.FindChild("yesButton").gameObject.SetActiveRecursively(false);		
		}
		
		
		if(deny != string.Empty)
		{
			tm = popUP.transform.FindChild("noButton").FindChild("txt").GetComponent(typeof(TextMesh)) as TextMesh;
			tm.text = deny;
		}
		else
		{
			popUP.transform.FindChild("noButton").gameObject.SetActiveRecursively(false);		
		}
		if(ok != string.Empty)
		{
			tm = popUP.transform.FindChild("okButton").FindChild("txt").GetComponent(typeof(TextMesh)) as TextMesh;
			tm.text = ok;
		}
		else
		{
			popUP.transform.FindChild("okButton").gameObject.SetActiveRecursively(false);		
		}
	}
	
	private void readUID(string msg)
	{
		if(msg.Contains("UID"))
		{
			// The reply is split on '~' and the field after the exact UID token becomes the table
			// id; for example, "OK~UID~42" gives "42". If UID only occurs inside another token, an
			// empty tableId is saved.
			string[] words = msg.Split('~');
			string result = string.Empty;
			
			for(int i = 0; i < words.Length; i++)
			{
				if(words[i] == "UID")
				{
					result = words[i+1];
					break;
				}
			}
			PlayerPrefs.SetString("tableId",result); 
			PlayerPrefs.SetString("playerName",_playerName);
			PlayerPrefs.SetString("goTo","interface");
			PlayerPrefs.Save ();
			Application.LoadLevel("loading");
		}
	
	}
		
}
