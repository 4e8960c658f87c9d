using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Plays the intro images one after another over a black background, then opens the login scene.
/// </summary>
public class LogoPage : MonoBehaviour {
	//----------------------------
	//-- type
	//----------------------------
	enum PageState{
		PLAYING,
		STOPPED
	}
	//----------------------------
	//-- variables
	//----------------------------
	List<FadeImage> _introscreens;
	bool _should_draw = false;
	int _screen_index = 0;
	
	PageState _mPageState;
	
	//----------------------------
	//-- method
	//----------------------------
	
	//--
	public void Start()
	{

		//-- set states
		_mPageState = PageState.PLAYING;
		
		//-- set imagevieuwer.
		_screen_index = 0;
		
		//-- create fade want 
		_introscreens = new List<FadeImage>();

		//-- create fade data
		FullScreenFadeImage.FullScreenFadeData fadeData;

		//-- create fade color
		fadeData._fadecolor = FullScreenFadeImage.FadeColor.WHITE;

		//-- create fade speed
		fadeData._fadespeed = 0.01f;
		
		// Seconds the logo stays fully visible between fading in and fading out.
		fadeData._waitTime = 2;

		//-: create fade type
		fadeData._fadetype = FullScreenFadeImage.FadeType.FADE_IN_OUT;

		//-- create play type
		fadeData._playstate = FullScreenFadeImage.PlayState.PLAY_ONCE;
		
		//-- create fadeimage
		FadeImage fadeImg = (FadeImage)ScriptableObject.CreateInstance("FadeImage");
		FadeImage FadeImg2 = (FadeImage)ScriptableObject.CreateInstance("FadeImage");

		// The area is given in design units and scaled to the screen by setDrawArea.
		fadeImg.init(fadeData, "UI/Texture/logo", new Rect(0, 0, GameInfo.MAX_WIDTH, GameInfo.MAX_HEIGHT));
		
		//-- add to list

		_introscreens.Add(fadeImg);
		
		
	}

	//-- update
	public void Update()
	{

		if(_mPageState == PageState.PLAYING){
			
			//-: check end of page
			if(_introscreens[_screen_index].getplaystate()==FullScreenFadeImage.PlayState.STOP){
				
				_screen_index ++;
				
			}
			//-- when done, go to login page
			if(_screen_index >= _introscreens.Count)
			{
				_mPageState = PageState.STOPPED;
				PlayerPrefs.SetString("goTo", "interface");
				 Application.LoadLevel("login");
			}
		}
	}
	
	public bool OnGUI()
	{
		// Resources.Load runs on every GUI event here.
		GUI.DrawTexture(new Rect(0, 0, Screen.width,Screen.height),(Texture2D)Resources.Load("UI/Texture/black"));	
		//-- draw fadeimage
		if(_mPageState == PageState.PLAYING){
			_introscreens[_screen_index].DrawFade();
		}
		else{
			
			return false;
		}
		
		return true;
	}

}
