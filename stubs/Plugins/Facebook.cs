// Stands in for the Facebook Android plugin (FacebookAndroid, FacebookManager): signs in the user
// named by a setting, hands out that sign-in's token, answers the "me" Graph request with the user's
// id and name, and records the share dialog. With no user set, login fails quietly.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class FacebookAndroid
{
	// Setting: the Facebook user on the device (null: no user, login does nothing).
	public static string UserId;
	public static string UserName;

	private static string _signedInId;
	private static string _signedInName;
	private static string _token;

	public static void init(string appId)
	{
		Engine.Log.Add("facebook: init " + appId);
	}

	public static void login()
	{
		if (UserId == null)
		{
			Engine.Log.Add("facebook: login failed, no user");
			return;
		}
		_signedInId = UserId;
		_signedInName = UserName;
		_token = "token-" + UserId;
		Engine.Log.Add("facebook: login " + UserId);
		FacebookManager.RaiseLoginSucceeded();
	}

	public static string getAccessToken()
	{
		return _token;
	}

	public static void graphRequest(string graphPath, string httpMethod, Dictionary<string, string> parameters)
	{
		Engine.Log.Add("facebook: graphRequest " + graphPath + " " + httpMethod);
		if (_token == null || graphPath != "me" || httpMethod != "GET")
			return;
		Hashtable me = new Hashtable();
		me["id"] = _signedInId;
		me["name"] = _signedInName;
		FacebookManager.RaiseCustomRequestReceived(me);
	}

	public static void showPostMessageDialogWithOptions(string link, string linkName, string linkToImage, string caption)
	{
		Engine.Log.Add("facebook: post " + link + " | " + linkName + " | " + linkToImage + " | " + caption);
	}

	// For tests and the host: signs out and drops the event handlers of earlier scenes.
	public static void Reset()
	{
		_signedInId = null;
		_signedInName = null;
		_token = null;
		FacebookManager.ClearHandlers();
	}
}

public static class FacebookManager
{
	public static event Action loginSucceededEvent;
	public static event Action<object> customRequestReceivedEvent;

	internal static void RaiseLoginSucceeded()
	{
		if (loginSucceededEvent != null)
			loginSucceededEvent();
	}

	internal static void RaiseCustomRequestReceived(object result)
	{
		if (customRequestReceivedEvent != null)
			customRequestReceivedEvent(result);
	}

	internal static void ClearHandlers()
	{
		loginSucceededEvent = null;
		customRequestReceivedEvent = null;
	}
}
