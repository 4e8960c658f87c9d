/*
 * Loads saved settings into IGameInfo, builds the track and places the win line, and freezes or
 * restores time for pause. When either racer reaches the win line it decides win or lose by
 * comparing z positions and saves the result. At RACEEND it records achievements once, marks
 * finished tutorials as done, and starts the fadeout. IGameInfo's singleton must already be awake,
 * since Awake writes into it.
 */
using UnityEngine;
/// <summary>
/// This gameObject keeps the record of gameplay states whether the game is running or paused,
/// sets up the track and evaluates the race result.
/// </summary>

public class IGameManager : MonoBehaviour {

	public static IGameManager igameManager;

	
	/// <summary>
	/// Read by other components' Update to run or skip their per-frame work.
	/// </summary>
	public GAMEPLAYSTATE _gamePlayState;
	public RACERESULT _raceResult;
	public GAMESTATES _gameState;
	public TRACKS _tracks;
	/// <summary>
	/// The fadeout and gameover are splashscreen effects which are played before 
	/// mainmenu and when the player completes his race.refer to JohnPlayer.cs
	/// </summary>
	/// 
	public GameObject _fadeout;
	public GameObject _gameover;
	/// <summary>
	/// since i have two different tracks so they play randomly.
	/// </summary>
	/// 
	public GameObject[] _environment = new GameObject[2];
	private GameObject _world;
	public GameObject _winLine;

	public float _trackLength;

	/// <summary>
	/// Deciding if the player is playing the first time.
	/// </summary>
	/// 
	bool shaketutorial;
	/// <summary>
	/// Guards Achievements so it runs once per race.
	/// </summary>
	bool _register;

	void Awake () {

		if(igameManager == null)igameManager = this;

		// timeScale is global and PAUSE sets it to 0, so it is restored on each scene start.
		Time.timeScale = 1;
			GameObject addNetwork = GameObject.Find("addNetwork");
			if(addNetwork != null)addNetwork.SendMessage("destroyBanner");

			// A missing key reads as 0, so the tutorial defaults to on; values other than 0 and 1
			// leave the field as it was.
			switch(PlayerPrefs.GetInt("Tutorial"))
			{
				case 0:			
				IGameInfo.igameInfo._tutorial = IGameInfo.TUTORIAL.ON;
				break;

				case 1:			
				IGameInfo.igameInfo._tutorial = IGameInfo.TUTORIAL.OFF;
				break;
			}

			// Here 0 means off, so a missing key leaves sound effects off.
			switch(PlayerPrefs.GetInt("sfxState"))
			{
				case 0:			
				IGameInfo.igameInfo._sfx = IGameInfo.SFX.OFF;
				break;

				case 1:			
				IGameInfo.igameInfo._sfx = IGameInfo.SFX.ON;
				break;
			}

			switch(PlayerPrefs.GetInt("musicState"))
			{
				case 0:			
				IGameInfo.igameInfo._music = IGameInfo.MUSIC.OFF;
				break;

				case 1:			
				IGameInfo.igameInfo._music = IGameInfo.MUSIC.ON;
				break;
			}

			switch(PlayerPrefs.GetInt("shakeState"))
			{
				case 0:			
				IGameInfo.igameInfo._inputtype = IGameInfo.INPUTTYPE.TOUCH;
				break;

				case 1:			
				IGameInfo.igameInfo._inputtype = IGameInfo.INPUTTYPE.ACCELEROMETER;

					// Accelerometer play uses its own tutorial flag, overriding the one above;
					// shaketutorial lets update() mark it done at race end.
					switch(PlayerPrefs.GetInt("ShakeTutorial"))
					{
						case 0:			
						IGameInfo.igameInfo._tutorial = IGameInfo.TUTORIAL.ON;
						shaketutorial = true;
						break;

						case 1:			
						IGameInfo.igameInfo._tutorial = IGameInfo.TUTORIAL.OFF;
						break;
					}
				break;
			}

			switch(PlayerPrefs.GetInt("vibrateState"))
			{
				case 0:			
				IGameInfo.igameInfo._vibration = IGameInfo.VIBRATION.OFF;
				break;

				case 1:			
				IGameInfo.igameInfo._vibration = IGameInfo.VIBRATION.ON;
				break;
			}

			// Needs an object named GAMEWORLD with a Tutorial component.
			switch(IGameInfo.igameInfo._tutorial)
			{
				case IGameInfo.TUTORIAL.ON:			
				GameObject.Find("GAMEWORLD").GetComponent<Tutorial>().enabled = true;
				break;

				case IGameInfo.TUTORIAL.OFF:			
				GameObject.Find("GAMEWORLD").GetComponent<Tutorial>().enabled = false;
				break;
			}



		return;
	}
	//==================================
	public enum GAMESTATES
	{
		IDLE,
		RACESTART,
		RACEEND,
		FADEOUT,
		GAMEOVERSTATES		//objective completed or not	
	}
	//==================================
	public enum GAMEPLAYSTATE
	{
		RUNNING,
		PAUSE
	}
	//==================================
	void Start () 
	{
		_winLine = GameObject.Find("WIN_LINE");

		switch(IGameInfo.igameInfo._gamemode)
		{
		case IGameInfo.GAMEMODE.QUICK:
			quick_race_setup();
			break;
		
		case IGameInfo.GAMEMODE.CAREER:
			career_race_setup();
			break;

		}
		// The result resets only after setup, so each race starts undecided.
		_raceResult = RACERESULT.EVALUATION;

		return;
	}
	public enum RACERESULT
	{
		EVALUATION,
		WIN,
		LOSE		
	}
	//===================
	public enum TRACKS
	{
		HALFMILE,
		QUADMILE,
		MILE
	}
	//==================================
	void Update () 
	{

		switch(_gamePlayState)
		{
		case GAMEPLAYSTATE.RUNNING:
			Time.timeScale = 1;

			update();
			break;
		
		case GAMEPLAYSTATE.PAUSE:
			Time.timeScale = 0;
		break;

		}
		return;
	}
	//=============================================
	void update()
	{
		if(JohnPlayer.johnPlayer._gameState == JohnPlayer.GAMESTATES.PRELAUNCH)
		{
			_fadeout.active = false;
		}

		// This block changes the state to FADEOUT, so it runs for a single frame.
		if(_gameState == GAMESTATES.RACEEND)
		{
			if(!_register)
			{
			// Any result other than WIN, including a still-undecided one, is treated as a loss
			// there.
			Achievements();
			_register = true;
			}

			if(IGameInfo.igameInfo._tutorial == IGameInfo.TUTORIAL.ON)
			{
				if(PlayerPrefs.GetInt("Tutorial") == 0)
				{
					PlayerPrefs.SetInt("Tutorial",1);
					PlayerPrefs.Save();
				}
				if(shaketutorial)
				{
					if(PlayerPrefs.GetInt("ShakeTutorial") == 0)
					{
					PlayerPrefs.SetInt("ShakeTutorial",1);
					PlayerPrefs.Save();
					}
				}

			}
			_gameState = GAMESTATES.FADEOUT;
			SFXManager._sfxManager.Engine.Stop();
			_fadeout.active = true;
			_fadeout.GetComponent<FadeIn>().enabled = false;
			_fadeout.GetComponent<Fadeout>().enabled = true;


		}

		// The first racer to reach the win line triggers the check, and the player must be
		// strictly ahead in z to win, so a tie is a loss. Once decided, the early return skips the
		// save below on later frames.
		if(JohnPlayer.johnPlayer._gameState == JohnPlayer.GAMESTATES.WINLINE || AiPlayer.aiPlayer._gameState == AiPlayer.GAMESTATES.WINLINE)
		{
			if(_raceResult != RACERESULT.EVALUATION)
				return;
		
			if(JohnPlayer.johnPlayer.transform.position.z > AiPlayer.aiPlayer.transform.position.z)
			{
				_raceResult = RACERESULT.WIN;
			}
			else
			{
				_raceResult = RACERESULT.LOSE;
			}

		}

		if(_raceResult == RACERESULT.EVALUATION)
			return;
		

		switch(_raceResult)
		{
		
		case RACERESULT.WIN:
			PlayerPrefs.SetString("raceResult","win");
			break;
		
		case RACERESULT.LOSE:
			PlayerPrefs.SetString("raceResult","lose");
			break;
		
		}
		PlayerPrefs.Save();
		

		return;

	}
	//================
	void quick_race_setup()
	{
		// Case 0 gives a 1200-unit HALFMILE on the first environment, case 1 an 1800-unit QUADMILE
		// on the second.
		switch(Random.Range(0,2))
		{
		case 0:
				_trackLength = 1200;
				_tracks = TRACKS.HALFMILE;
				_world = Instantiate(_environment[0], transform.position, Quaternion.identity) as GameObject;
				_world.transform.parent = GameObject.Find("GAMEWORLD").transform;
				_world.gameObject.layer =16;
				  break;

		case 1:
				_trackLength = 1800;
				_tracks = TRACKS.QUADMILE;
				_world = Instantiate(_environment[1], transform.position, Quaternion.identity) as GameObject;
				_world.transform.parent = GameObject.Find("GAMEWORLD").transform;
				_world.gameObject.layer =16;
				  break;

		case 2:
				_trackLength = 2400;
				_tracks = TRACKS.MILE;
				_world = Instantiate(_environment[0], transform.position, Quaternion.identity) as GameObject;
				_world.transform.parent = GameObject.Find("GAMEWORLD").transform;
				_world.gameObject.layer =16;
				break;

		}

		// The win line sits _trackLength units ahead of the start line: a start at z 10 and 1200
		// units puts it at z 1210.
		GameObject.Find("WIN_LINE").transform.position = Vector3.forward*_trackLength + GameObject.Find("START_LINE").transform.position;

		}
	//================
	void career_race_setup()
	{
		switch(Random.Range(0,2))
		{
		case 0:
			// Length comes from the AI's data while the scenery is drawn at random, so the two are
			// independent.
			_trackLength = AiPlayer.aiPlayer._aip._trackLength;
			_world = Instantiate(_environment[0], transform.position, Quaternion.identity) as GameObject;
			_world.transform.parent = GameObject.Find("GAMEWORLD").transform;
			_world.gameObject.layer =16;
			break;
			
		case 1:
			_trackLength = AiPlayer.aiPlayer._aip._trackLength;
			_world = Instantiate(_environment[1], transform.position, Quaternion.identity) as GameObject;
			_world.transform.parent = GameObject.Find("GAMEWORLD").transform;
			_world.gameObject.layer =16;
			break;
			
		case 2:
			_trackLength = AiPlayer.aiPlayer._aip._trackLength;
			_world = Instantiate(_environment[0], transform.position, Quaternion.identity) as GameObject;
			_world.transform.parent = GameObject.Find("GAMEWORLD").transform;
			_world.gameObject.layer = 16;
			break;
			
		}

		GameObject.Find("WIN_LINE").transform.position = Vector3.forward*_trackLength + GameObject.Find("START_LINE").transform.position;

		// The label follows from the length; any length other than these three keeps the previous
		// _tracks value.
		if(_trackLength == 1200)
			_tracks = TRACKS.HALFMILE;
		if(_trackLength == 1800)
			_tracks = TRACKS.QUADMILE;
		if(_trackLength == 2400)
			_tracks = TRACKS.MILE;
	}
	//=============================================
	void Achievements()
	{
	if(_raceResult == RACERESULT.WIN)
	{
			if(PlayerPrefs.GetInt("firstRace") == 0)
			{
		PlayerPrefs.SetInt("firstRace",1);
			}

			    // A stored streak of 2 becomes 3; a missing key reads as 0 and becomes 1.
			    int streak = PlayerPrefs.GetInt("streak");
				streak = streak+1;
				PlayerPrefs.SetInt("streak",streak);

	}
		else
		{
		PlayerPrefs.SetInt("streak",0);
		}


		if(IGameInfo.igameInfo._gamemode == IGameInfo.GAMEMODE.QUICK)
		{
			// Counts every quick race, won or lost.
			int complete = PlayerPrefs.GetInt("quickComplete");
			complete = complete+1;
			PlayerPrefs.SetInt("quickComplete", complete);
		}
		//save in all cases.
		PlayerPrefs.Save();
		return;
	}
	//=============================================





}
