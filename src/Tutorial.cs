using UnityEngine;

/// <summary>
/// Coaches the first race. At each moment the player must act (stage the bike, launch on the green
/// light, shift in the green zone) it pauses the game and says what to do, by touch or by shake;
/// the player's action, which IInputManager still reads while paused, resumes the race.
/// </summary>
public class Tutorial : MonoBehaviour {

	private string _text = string.Empty;
	private int _coachedGear;

	void Update () {
		JohnPlayer john = JohnPlayer.johnPlayer;
		bool touch = IGameInfo.igameInfo._inputtype == IGameInfo.INPUTTYPE.TOUCH;
		bool pause = false;
		_text = string.Empty;

		switch(john._gameState)
		{
		case JohnPlayer.GAMESTATES.IDLE:
			_text = touch ? "Touch and hold the accelerator to rev up" : "Shake the phone to rev up";
			pause = true;
			break;

		case JohnPlayer.GAMESTATES.PRELAUNCH:
			// A touch launch goes by itself on green; a shake launch waits for the shake.
			if(touch)
				_text = "Keep the needle near the peak: the bike launches on the green light";
			else if(IGameManager.igameManager._gameState == IGameManager.GAMESTATES.RACESTART)
			{
				_text = "Green light! Shake the phone to launch";
				pause = true;
			}
			break;

		case JohnPlayer.GAMESTATES.ONGAME:
			// Once a gear, when the needle reaches the green zone.
			if(JohnPlayer._Gear < 6 && JohnPlayer._Gear > _coachedGear && !john._rpmDrop
				&& Mathf.Abs(john._rpm - john._greenZone[JohnPlayer._Gear]) <= john._greenZoneLength/2)
			{
				_text = touch ? "Green zone! Tap SHIFT now" : "Green zone! Shake the phone to shift";
				pause = !(touch ? IInputManager._Iinput._gearShift : IInputManager._Iinput.acc_ongame_shift);
				if(!pause)
					_coachedGear = JohnPlayer._Gear;
			}
			break;
		}

		// A shake counts only half a second after the last one, and that wait stands still while
		// paused, so the pause waits for it.
		if(!touch && !IInputManager._Iinput.accelerometer_control)
			pause = false;

		IGameManager.igameManager._gamePlayState = pause ? IGameManager.GAMEPLAYSTATE.PAUSE : IGameManager.GAMEPLAYSTATE.RUNNING;
	}

	void OnGUI () {
		if(_text != string.Empty)
			GUI.Label(new Rect(Screen.width * 0.1f, Screen.height * 0.2f, Screen.width * 0.8f, 60), _text);
	}
}
