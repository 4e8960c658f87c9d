/*
 * Handles shared buttons and popups. A button forwards its grouped value to
 * GameManager.handleCommon unless it repeats the last common button pressed. A popup hides
 * GameManager's popup, and yes or no sets popResult along with popReply. Other popup values only
 * close it.
 */
using UnityEngine;

public class commonManager : MonoBehaviour {
	
	private Element _elem;

	// Use this for initialization
	void Start () {
		_elem = GameInfo.GetElement(gameObject.name);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private void Reset() {
	}
	
	private void Destroy() {
	}	

	///////////////////
	// HANDLE FUNCTIONS
	///////////////////
	private void handleSelection( Element currEL ){
		if(currEL.type == "button")
		{
			handleButton(currEL);
		}
		else if (currEL.type == "popUp")
		{
			handlePop(currEL);
		}
	}
	private void handleParent(Element currEL){
	}
	
	private void handleChild(Element currEL){
	}

	private void handleButton(Element currEL){
		bool prevSame = false;
		// Because prevCommonButton is kept in GameInfo, pressing the same button twice in a row
		// acts once until another is pressed.
		if(GameInfo.prevCommonButton == currEL.name)
		{
			prevSame = true;
		}
		else
		{
			GameInfo.prevCommonButton = currEL.name;
		}
		if(!prevSame)
		{
			GameManager.handleCommon(currEL.grouped);
		}
	}	
	private void handlePop(Element currEL){
		GameManager.popUP.SetActiveRecursively(false);
		
		if(currEL.grouped == "yes")
		{
			GameManager.popResult = true;
			GameManager.popReply = true;
		}
		else if (currEL.grouped == "no")
		{
			GameManager.popResult = false;
			GameManager.popReply = true;
		}
	}
}
