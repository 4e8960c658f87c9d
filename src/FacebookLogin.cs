/*
 * Draws a Facebook button that starts an Android Facebook login. When the login succeeds, the
 * handler stores the access token and asks the Graph API for "me", and the reply handler logs that
 * user's name. Handlers are attached in Start and detached in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FacebookLogin : MonoBehaviour {

	public string token;
	// Use this for initialization
	void Start () {
		FacebookAndroid.init("YOUR_FACEBOOK_APP_ID");
		FacebookManager.loginSucceededEvent += request;
		FacebookManager.customRequestReceivedEvent += getName;
	}
	
	void OnDestroy () {
		// The events are reached through the class, so unsubscribing stops them calling back into
		// a destroyed component.
		FacebookManager.loginSucceededEvent -= request;
		FacebookManager.customRequestReceivedEvent -= getName;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI()
	{
		if(GUI.Button(new Rect(50, 50, 100, 100), "Facebook"))
		{
			string[] permissions = new string[] {"about_me"};
			
			FacebookAndroid.login();
		}
	}
		
	private void request()
	{
		
		token = FacebookAndroid.getAccessToken();
		Dictionary<string,string> para = new Dictionary<string,string>();
		FacebookAndroid.graphRequest("me", "GET", para);
	}
	private void getName(object val)
	{
		
		// A reply that is not a Hashtable throws here, and a reply without a name key throws on
		// ToString.
		Hashtable hash = (Hashtable)val;
		Debug.Log(hash["name"].ToString());
	}
}
