using UnityEngine;

public class IInputManager : MonoBehaviour {

	public static IInputManager _Iinput;
	
	//=================================
	public bool _istouchdown;
	public bool touch;
	public bool _gearShift;
	public bool _nitroShift;


	public bool acc_ongame_shift;	
	public bool accelerometer_control;
	Vector3 previous_acc;
	Vector3 after_acc;
	public Camera hudcamera;

	void Awake () {

		if(_Iinput == null)_Iinput = this;
		return;
	}	
	//=============================================
	void Start () {
		accelerometer_control = true;
		previous_acc = Input.acceleration;
		return;
	}

	//=============================================	
	void Update () 
	{

		switch(IGameManager.igameManager._gamePlayState)
		{
		case IGameManager.GAMEPLAYSTATE.RUNNING:
			update();
			break;
		
		case IGameManager.GAMEPLAYSTATE.PAUSE:
			break;

		}
		//enabling tutorial for certain things in between
		if(IGameInfo.igameInfo._tutorial == IGameInfo.TUTORIAL.ON)
		{
			update();
		}
		return;


	}
//===================================================

																// ******* ON GUI **********
	void OnGUI()
	{

		// A press is handled only if no touch is already held. The MouseDown branch sets
		// _istouchdown, so the MouseUp branch below never runs for the same touch.
		if(Event.current.type == EventType.MouseDown && !_istouchdown)
		{
			touch = true;
				switch(JohnPlayer.johnPlayer._gameState)
				{
				case JohnPlayer.GAMESTATES.ANIMATION:
					if(JohnPlayer.johnPlayer.level_loaded)
						JohnPlayer.johnPlayer._gameState = JohnPlayer.GAMESTATES.IDLE;
					// Tapping during the intro animation always swaps the intro camera for the
					// dynamic camera. The state changes to IDLE only once the level has loaded.
					JohnPlayer.johnPlayer._main.GetComponent<StartCameraAnimation>().enabled = false;
					JohnPlayer.johnPlayer._main.GetComponent<Dynamic_Camera>().enabled = true;				
					break;

				case JohnPlayer.GAMESTATES.IDLE:		//gamestate equals idle 
				if(IGameInfo.igameInfo._inputtype == IGameInfo.INPUTTYPE.TOUCH)
				{
				if(Raycasting(8))		//is player touching the accelerator
					{
						JohnPlayer.johnPlayer._gameState = JohnPlayer.GAMESTATES.PRELAUNCH;				//change the state to prelaunch.

					}
				}
				break;

				case JohnPlayer.GAMESTATES.ONGAME:	//is player on game
				if(IGameInfo.igameInfo._inputtype == IGameInfo.INPUTTYPE.TOUCH)
				{
					if(Raycasting(9))		//is player touching the upshift
					{
						_gearShift = true;
					}
				}

					// Nitro is read in either input mode.
					if(Raycasting(10) && JohnPlayer.johnPlayer._nitroEnable)		//is player touching the nitro
					{
						_nitroShift = true;
					}
				break;

			}

			_istouchdown = true;					//if one touch is done stop multiple touches from happening

		}

		if(Event.current.type == EventType.MouseUp && !_istouchdown)
		{
			touch = true;
				switch(JohnPlayer.johnPlayer._gameState)
				{
				case JohnPlayer.GAMESTATES.ANIMATION:
					if(JohnPlayer.johnPlayer.level_loaded)
						JohnPlayer.johnPlayer._gameState = JohnPlayer.GAMESTATES.IDLE;
					JohnPlayer.johnPlayer._main.GetComponent<StartCameraAnimation>().enabled = false;
					JohnPlayer.johnPlayer._main.GetComponent<Dynamic_Camera>().enabled = true;					
					break;


				case JohnPlayer.GAMESTATES.IDLE:		//gamestate equals idle 
				if(IGameInfo.igameInfo._inputtype == IGameInfo.INPUTTYPE.TOUCH)
				{
				if(Raycasting(8))		//is player touching the accelerator
					{
						JohnPlayer.johnPlayer._gameState = JohnPlayer.GAMESTATES.PRELAUNCH;				//change the state to prelaunch.

					}
				}
				break;

				case JohnPlayer.GAMESTATES.ONGAME:	//is player on game
				if(IGameInfo.igameInfo._inputtype == IGameInfo.INPUTTYPE.TOUCH)
				{
					if(Raycasting(9))		//is player touching the upshift
					{
						_gearShift = true;
					}
				}
					if(Raycasting(10) && JohnPlayer.johnPlayer._nitroEnable)		//is player touching the nitro
					{
						_nitroShift = true;
					}
				break;

			}

			_istouchdown = true;					//if one touch is done stop multiple touches from happening

		}


		// Releasing the touch clears the latch so the next press can register.
		if(Event.current.type == EventType.MouseUp)
		{
			_istouchdown = false;
			touch = false;
		}

		return;
	}
	//=============================================
	bool Raycasting(int layer)		//casting ray for measuring position of touch on the hud.
	{
		#region Raycastting
		Ray camRay = hudcamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit Hit;
		// Turns the layer number into a bitmask. Example: layer 9 gives 512. The ray only reaches
		// 5 units from the HUD camera.
		int layerMask = 1 << layer;
		if(Physics.Raycast(camRay,out Hit,5,layerMask))	
			return true;
		#endregion

			return false;
	}
	//======FUNCTION FOR MEASURING ACCELERATION FOR INPUT
	void control () {
		accelerometer_control = true;
		return;
	}

	 void update () {

		// Shake input applies only in accelerometer mode, after the level has loaded and outside
		// the intro animation.
		if(IGameInfo.igameInfo._inputtype == IGameInfo.INPUTTYPE.TOUCH || JohnPlayer.johnPlayer._gameState == JohnPlayer.GAMESTATES.ANIMATION || !JohnPlayer.johnPlayer.level_loaded)
			return;

		after_acc.x = Input.acceleration.x;			//fetch acceleration in x z y
		after_acc.y = Input.acceleration.y;
		after_acc.z = Input.acceleration.z;

		switch(JohnPlayer.johnPlayer._gameState)
		{
			case JohnPlayer.GAMESTATES.IDLE:
			// A change of 0.5 or more in z acceleration since the last frame counts as a shake.
			// Afterwards, accelerometer_control blocks further shakes until control() runs 0.5
			// seconds later.
			if( Mathf.Abs(previous_acc.z - after_acc.z) >= 0.5f && accelerometer_control) {
				JohnPlayer.johnPlayer._main.GetComponent<StartCameraAnimation>().enabled = false;
				JohnPlayer.johnPlayer._main.GetComponent<Dynamic_Camera>().enabled = true;
				JohnPlayer.johnPlayer._gameState = JohnPlayer.GAMESTATES.PRELAUNCH; accelerometer_control = false; Invoke("control",0.5f); //control will come true after 0.5 seconds
			}
			break;

			case JohnPlayer.GAMESTATES.PRELAUNCH:
			// The launch shake counts only after the manager has reached RACESTART.
			if(Mathf.Abs(previous_acc.z - after_acc.z) >= 0.5f && accelerometer_control && IGameManager.igameManager._gameState == IGameManager.GAMESTATES.RACESTART)
			{
				JohnPlayer.johnPlayer._gameState = JohnPlayer.GAMESTATES.ONLAUNCH; accelerometer_control = false; Invoke("control",0.5f);
			}
			break;

			case JohnPlayer.GAMESTATES.ONGAME:
			if(Mathf.Abs(previous_acc.z - after_acc.z) >= 0.5f && accelerometer_control)
			{
				acc_ongame_shift = true; accelerometer_control = false; Invoke("control",0.5f);
			}
			break;


		}

		// Stored on every frame, so each shake test compares two consecutive frames only.
		previous_acc = after_acc;

	}

}
