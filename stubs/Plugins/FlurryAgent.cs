// Stands in for the Flurry analytics plugin (FlurryAgent): the user id is recorded.
using UnityEngine;

public class FlurryAgent
{
	private static FlurryAgent _instance;

	public static FlurryAgent Instance
	{
		get
		{
			if (_instance == null)
				_instance = new FlurryAgent();
			return _instance;
		}
	}

	public void setUserID(string userId)
	{
		Engine.Log.Add("flurry: setUserID " + userId);
	}
}
