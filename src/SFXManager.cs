using UnityEngine;

/// <summary>
/// The race sounds: the engine loop, the burnout and one source for each sound the game asks
/// for. Nothing plays while sound effects are off.
/// </summary>
public class SFXManager : MonoBehaviour {

	public static SFXManager _sfxManager;

	public enum SOUNDSTATES {TREE, TREE1, GEAR, NITRO, BREAK, BUTTON}

	// Sources set up by the scene.
	public AudioSource Engine;
	public AudioSource burnout;
	public AudioSource tree;
	public AudioSource tree1;
	public AudioSource gear;
	public AudioSource nitro;
	public AudioSource brake;
	public AudioSource button;
	public AudioSource win;

	void Awake () {
		_sfxManager = this;
	}

	void Start () {
		// The rider plays the burnout itself, so with sound off its source is switched off.
		if(IGameInfo.igameInfo._sfx == IGameInfo.SFX.OFF)
		{
			burnout.enabled = false;
			return;
		}
		Engine.loop = true;
		Engine.Play();
	}

	public void soundHandler(SOUNDSTATES state)
	{
		if(IGameInfo.igameInfo._sfx == IGameInfo.SFX.OFF)
			return;

		switch(state)
		{
		case SOUNDSTATES.TREE:
			tree.Play();
			break;
		case SOUNDSTATES.TREE1:
			tree1.Play();
			break;
		case SOUNDSTATES.GEAR:
			gear.Play();
			break;
		case SOUNDSTATES.NITRO:
			nitro.Play();
			break;
		case SOUNDSTATES.BREAK:
			brake.Play();
			break;
		case SOUNDSTATES.BUTTON:
			button.Play();
			break;
		}
	}

	public void win_sound()
	{
		if(IGameInfo.igameInfo._sfx == IGameInfo.SFX.ON)
			win.Play();
	}
}
