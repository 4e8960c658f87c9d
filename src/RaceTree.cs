/*
 * Runs the start-light tree while the game is in RUNNING and tree_init is true. Each frame, update
 * sets light textures for the current value of seconds, then Timer adds frame time. Each full
 * second, Timer plays a tree sound and advances seconds. At the fifth stage, the green light marks
 * the race start in IGameManager. At the sixth, the red light shows and tree_init is cleared,
 * which stops the sequence.
 */
using UnityEngine;
using System.Collections;

public class RaceTree : MonoBehaviour {
	public static RaceTree _raceTree;
	public Texture[] yellow = new Texture[2];
	public Texture[] green = new Texture[2];
	public Texture[] red = new Texture[2];
	
	public GameObject light_1;
	public GameObject light_2;
	public GameObject light_3;
	public GameObject light_4;
	public GameObject light_5;
	public GameObject light_6;
	public GameObject light_7;

	/// <summary>
	/// Reset to 0 rather than reduced by one second, so any overshoot past the second is dropped.
	/// </summary>
	private float elapsed_Time;
	
	private int seconds;
	
	public bool tree_init;
	public bool green_light;
	
	private void Awake(){
		
		if (_raceTree == null){
			_raceTree = this;
		}
	
	}

	void Start () {
		//start of script
		seconds = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Nothing advances in PAUSE or any other state, so elapsed_Time stops growing.
		switch (IGameManager.igameManager._gamePlayState) {
		case IGameManager.GAMEPLAYSTATE.RUNNING:
			update ();
			break;
		case IGameManager.GAMEPLAYSTATE.PAUSE:
			break;
		}
	}


	void Timer() {
		
		elapsed_Time = elapsed_Time + Time.deltaTime;
		
		if (elapsed_Time >= 1f) {


			// TREE plays at the end of the first three seconds and TREE1 at the end of the fourth.
			if(seconds<3)
			StartCoroutine(audioplay());
			else if(seconds==3)
			StartCoroutine(audioplay1());

			elapsed_Time = 0;
			seconds++;
		}
		
	}
	
	IEnumerator audioplay(){

		SFXManager._sfxManager.soundHandler(SFXManager.SOUNDSTATES.TREE);
		yield return new WaitForSeconds(2f);
	}

	IEnumerator audioplay1(){

		SFXManager._sfxManager.soundHandler(SFXManager.SOUNDSTATES.TREE1);
		yield return new WaitForSeconds(2f);
	}

	void update (){
		if (tree_init) {

			// In each texture array, index 1 is set when a light comes on and index 0 when it goes
			// off.
			switch (seconds) {
			case 0:
				
				light_1.renderer.material.mainTexture = yellow[1];
				light_2.renderer.material.mainTexture = yellow[1];
				
				break;
			case 1:
				light_1.renderer.material.mainTexture = yellow[0];
				light_2.renderer.material.mainTexture = yellow[0];
				light_3.renderer.material.mainTexture = yellow[1];
				
				break;
				
			case 2:
				light_3.renderer.material.mainTexture = yellow[0];
				light_4.renderer.material.mainTexture = yellow[1];
				
				
				break;
			case 3:
				light_4.renderer.material.mainTexture = yellow[0];
				light_5.renderer.material.mainTexture = yellow[1];
				
				break;
				
			case 4:
				light_5.renderer.material.mainTexture = yellow[0];
				light_6.renderer.material.mainTexture = green[1];
				// green_light and RACESTART are set together at the fifth stage, about four
				// seconds after tree_init was set.
				green_light = true;
				IGameManager.igameManager._gameState = IGameManager.GAMESTATES.RACESTART;
				break;
				
			case 5:
				
				
				light_6.renderer.material.mainTexture = green[0];
				light_7.renderer.material.mainTexture = red[1];
				// After this, update skips the tree, so case 6 runs only if tree_init is set true
				// again.
				tree_init = false;
				
				break;
				
				
			case 6:
				light_7.renderer.material.mainTexture = red[0];
				break;
			}
			// Timer runs after the lights are set, so each stage is shown for about one second.
			this.Timer();
		}
	}

}
