using UnityEngine;

/// <summary>
/// The race clock. It counts from the green light until both riders have crossed the win line,
/// since each reads its finish time and time to 100 from it.
/// </summary>
public class Timer : MonoBehaviour {

	public static Timer _timer;
	public float seconds;

	void Awake () {
		_timer = this;
	}

	void Update () {
		if(!RaceTree._raceTree.green_light)
			return;
		// A rider has finished from WINLINE on; deltaTime is 0 while the game is paused.
		if(JohnPlayer.johnPlayer._gameState < JohnPlayer.GAMESTATES.WINLINE || AiPlayer.aiPlayer._gameState < AiPlayer.GAMESTATES.WINLINE)
			seconds += Time.deltaTime;
	}
}
