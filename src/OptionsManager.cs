/*
 * Drives the options page: it shows each setting's on/off switch from saved preferences, flips
 * switches when they are pressed, and handles the achievements, credits and sharing buttons. Start
 * resolves this page's element, the two common buttons and the common page manager, and reads the
 * four saved states. Reset reads them again and activates the matching switch buttons.
 * handleSelection sends button elements to handleButton, which passes elements that have a subPart
 * to handleSwitch.
 */
using UnityEngine;

public class OptionsManager : MonoBehaviour {
	
	private Element _elem;
	private Element _achieveButt;
	private Element _creditsButt;
	
	private GameObject commonPageManager;
	
	private int sfxState;
	private int musicState;
	private int shakeState;
	private int vibrateState;
	
	void Start () {
		
		_elem = GameInfo.GetElement(this.gameObject.name);
		_achieveButt = GameInfo.GetElement("achieveCommonButton");
		_creditsButt = GameInfo.GetElement("creditsCommonButton");
		commonPageManager = GameObject.Find(GameInfo.GetElement("manager",0,"common",string.Empty).name);
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so on first launch every setting reads
		// as 0.
		sfxState = PlayerPrefs.GetInt("sfxState");
        musicState = PlayerPrefs.GetInt("musicState"); 
        shakeState = PlayerPrefs.GetInt("shakeState"); 
        vibrateState= PlayerPrefs.GetInt("vibrateState");
		
	}
	
	void Update () {
		
	}
	
	void Reset(){
		
		sfxState = PlayerPrefs.GetInt("sfxState");
        musicState = PlayerPrefs.GetInt("musicState"); 
        shakeState = PlayerPrefs.GetInt("shakeState"); 
        vibrateState= PlayerPrefs.GetInt("vibrateState");
		
		// The saved state is used as the element index within the setting's subPart: state 0 shows
		// switch button 0 and state 1 shows button 1. Each object shown is also recorded in
		// GameInfo.currentActiveObj.
		Element temp = GameInfo.GetElement("button",sfxState,_elem.page,"sfx");
        GameObject GOtemp = GameInfo.objectList[GameInfo.GetObjectListNum(temp)];
        GOtemp.active = true;
        GameInfo.currentActiveObj.Add(GOtemp);

        temp = GameInfo.GetElement("button",musicState,_elem.page,"music");
        GOtemp = GameInfo.objectList[GameInfo.GetObjectListNum(temp)];
        GOtemp.active = true;
        GameInfo.currentActiveObj.Add(GOtemp);

        temp = GameInfo.GetElement("button",shakeState,_elem.page,"shake");
        GOtemp = GameInfo.objectList[GameInfo.GetObjectListNum(temp)];
        GOtemp.active = true;
        GameInfo.currentActiveObj.Add(GOtemp);

        temp = GameInfo.GetElement("button",vibrateState,_elem.page,"vibrate");
        GOtemp = GameInfo.objectList[GameInfo.GetObjectListNum(temp)];
        GOtemp.active = true;
        GameInfo.currentActiveObj.Add(GOtemp);

	}
	
	void Destroy(){
		
	}
	
	void handleSelection(Element currEL){
		if(currEL.type=="button"){
			handleButton(currEL);
		}
	}
	
	void handleButton(Element currEL){
		
		if(currEL.subPart==string.Empty){
			if(currEL.grouped=="achieve"){
				int index=0;
				// Any earlier selection that matches the common button's type, page and subPart is
				// removed first. Repeated presses therefore don't stack entries before the button
				// is added and passed to the common page manager.
				if(GameInfo.selectedElements.Count>0){
					foreach(Element temp in GameInfo.selectedElements){
						if(temp.type==_achieveButt.type&&temp.page==_achieveButt.page&&temp.subPart==_achieveButt.subPart){
							GameInfo.selectedElements.RemoveAt(index);
							break;
						}
						index++;
					}
				}
				if(_achieveButt.type=="button"){
					GameInfo.selectedElements.Add(_achieveButt);
					commonPageManager.SendMessage("handleSelection",_achieveButt);	
				}
			}else if(currEL.grouped=="credits"){
				int index=0;
				if(GameInfo.selectedElements.Count>0){
					foreach(Element temp in GameInfo.selectedElements){
						if(temp.type==_creditsButt.type&&temp.page==_creditsButt.page&&temp.subPart==_creditsButt.subPart){
							GameInfo.selectedElements.RemoveAt(index);
							break;
						}
						index++;
					}
				}
				if(_creditsButt.type=="button"){
					GameInfo.selectedElements.Add(_creditsButt);
					commonPageManager.SendMessage("handleSelection",_creditsButt);	
				}
			}else if(currEL.grouped=="fb"){
				FacebookAndroid.showPostMessageDialogWithOptions("http://game-server.example/racer/socialPost.php",
	                "Ace Rider : Drag Racer",
	                "http://game-server.example/racer/racer.png",
	                "Ace is back and he is here to stay in Ace Rider : Drag Racer. Download the game, choose your favorite bike and set fire to the roads!"
	            );
			}else if(currEL.grouped=="tw"){
				Application.OpenURL("http://twitter.com/intent/tweet?source=webclient&text=Ace is back and he is here to stay in Ace Rider:Drag Racer.Choose your favorite bike and set fire to the roads! http://game-server.example/racer/socialPost.php");
			}else if(currEL.grouped=="more"){
				Application.OpenURL("http://www.studio.example/Video-Game-Development-Gamesreleased.html");
			}
		}else{
			handleSwitch(currEL);
		}
		
		// This runs after the branches above for any button, and saves 1 or 0 under "shakeType"
		// for the on and off buttons.
		if(currEL.grouped=="on"){
			PlayerPrefs.SetInt("shakeType",1);
			Debug.Log("on");
		}else if(currEL.grouped=="off"){
			PlayerPrefs.SetInt("shakeType",0);
			Debug.Log("off");	
		}
		
	}

    void handleSwitch(Element currEL)
    {
        // The element's grouped value is used as the preference key. If it holds 1, element 0 of
        // the same subPart is shown, 0 is stored and the pressed button is hidden; a stored 0 or a
        // missing key does the reverse. For sfx and music the GameInfo flags follow the new state,
        // and a music change also starts or stops the menu background track.
        int switchState = PlayerPrefs.GetInt(currEL.grouped);
        int musState=-1;
        if (switchState == 1)
        {
            Element temp = GameInfo.GetElement(currEL.type, 0, currEL.page,currEL.subPart);
            GameObject GOtemp = GameInfo.objectList[GameInfo.GetObjectListNum(temp)];
            GOtemp.active = true;
            GameInfo.currentActiveObj.Add(GOtemp);
            PlayerPrefs.SetInt(currEL.grouped, 0);
            // The pressed button is found by name and hidden after its counterpart is shown, so
            // the counterpart takes its place.
            GameObject.Find(currEL.name).active = false;

            //set the gameinfo variable to the current state...
            if (currEL.subPart == "sfx")
            {
                GameInfo.sfx = false;
            }else if (currEL.subPart == "music")
            {
                musState = 0;
                GameInfo.music = false;
            }
        }
        else
        {
            Element temp = GameInfo.GetElement(currEL.type, 1, currEL.page, currEL.subPart);
            GameObject GOtemp = GameInfo.objectList[GameInfo.GetObjectListNum(temp)];
            GOtemp.active = true;
            GameInfo.currentActiveObj.Add(GOtemp);
            PlayerPrefs.SetInt(currEL.grouped, 1);
            GameObject.Find(currEL.name).active = false;

            if (currEL.subPart == "sfx")
            {
                GameInfo.sfx = true;
            }
            else if (currEL.subPart == "music")
            {
                musState = 1;
                GameInfo.music = true;
            }
        }
        
        //start the music or stop based on the parameters...
        if (musState == 1)
        {
            SoundHandler temp = (SoundHandler)Camera.mainCamera.GetComponent(typeof(SoundHandler));
            temp.menuBG.Play();
        }
        else if (musState == 0)
        {
            SoundHandler temp = (SoundHandler)Camera.mainCamera.GetComponent(typeof(SoundHandler));
            temp.menuBG.Stop();
        }
        

        // Writes preferences to disk now, so the new switch state survives the app closing.
        PlayerPrefs.Save();
    }



}
