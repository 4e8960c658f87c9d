using UnityEngine;

/// <summary>
/// Holds the menu music and the button click source.
/// </summary>
public class SoundHandler : MonoBehaviour {
	public AudioSource menuBG;
	
	public AudioSource buttonSound;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public void playButton(){
		buttonSound.Play ();
	}
}
