/*
 * Keeps the session's settings as enums on a singleton. Game mode and tutorial are read from
 * PlayerPrefs in Awake, while sound, music, vibration and input type are written by IGameManager's
 * Awake.
 */
using UnityEngine;
/// <summary>
/// Game info.
/// </summary>

public class IGameInfo : MonoBehaviour {

	public static IGameInfo igameInfo;
	
	//==================================
	public enum GAMEMODE
	{
		QUICK,	//quick race with AI	
		CAREER //career mode	
	}	

	public enum SFX
	{
		ON,
		OFF
	}

	public enum MUSIC
	{
		ON,
		OFF
	}
	public enum VIBRATION
	{
		ON,
		OFF
	}

	public enum TUTORIAL
	{
		ON,
		OFF
	}

	public enum INPUTTYPE
	{
		TOUCH,
		ACCELEROMETER		
	}
	//==================================

	void Awake ()
	{
		if(igameInfo == null)igameInfo = this;
		
		// A raceMode other than quick or career leaves _gamemode at its default, QUICK; a missing
		// tutorial key reads as 0 and turns the tutorial on.
		if(PlayerPrefs.GetString("raceMode")  == "quick")
		{
			_gamemode = GAMEMODE.QUICK;
		}
		else
			if(PlayerPrefs.GetString("raceMode") == "career")
		{
			_gamemode = GAMEMODE.CAREER;
		}
		if(PlayerPrefs.GetInt("tutorial") == 0)
		{
			_tutorial = TUTORIAL.ON;
		}
		else
			if(PlayerPrefs.GetInt("tutorial") == 1)
		{
			_tutorial = TUTORIAL.OFF;
		}


		return;
	}

	void Start () 
	{
		return;
	}
	

	void Update () 
	{
	return;
	}
	//==================================
	/// <summary>
	/// Properties
	/// </summary>
	/// 
	public SFX _sfx;
	public MUSIC _music;
	public VIBRATION _vibration;
	public INPUTTYPE _inputtype;
	public TUTORIAL _tutorial;
	public GAMEMODE _gamemode;
	//==================================
}
