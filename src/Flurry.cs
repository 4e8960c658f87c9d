/*
 * Keeps this object alive across scene loads and, on start, passes ANDROID_key to
 * FlurryAgent.Instance.setUserID.
 */
using UnityEngine;

public class Flurry : MonoBehaviour {

	public string ANDROID_key;
	public string IOS_key;


	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this);
		FlurryAgent.Instance.setUserID(ANDROID_key);
	}
	
	// Update is called once per frame
	void Update () {

	}
}
