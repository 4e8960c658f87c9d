/*
 * Runs the store page. Reset moves the camera to the origin and shows the character object held in
 * GameInfo at a fixed pose, and Destroy hides it again. Button elements start in-app purchases:
 * each of the four buttons, told apart by its grouped value "1" to "4", first checks network
 * reachability and shows an OK popup instead of buying when there is none.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour {
	
	Element _elem;
	// Use this for initialization
	void Start () {
		_elem = GameInfo.GetElement(this.gameObject.name);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void Reset(){
		Camera.main.transform.position = new Vector3(0, 0, 0);
		Camera.main.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		
		GameInfo.John.transform.position = new Vector3(1.38f, -1.002f, 4.783f);
		GameInfo.John.transform.rotation = Quaternion.Euler(new Vector3(0.0f, 214.83f, 0.0f));
	
		GameInfo.John.SetActiveRecursively(true);
		GameInfo.John.SendMessage("repairWardrobe");
		
	}
	
	void Destroy(){
		GameInfo.John.SetActiveRecursively(false);
	}
	
	void handleSelection(Element currEL){
		if(currEL.type == "button"){ // Button
			handleButton(currEL);
		}
	}
	
	void handleParent(Element currEL){
		
	}
	
	void handleButton(Element currEL){
		// Group "1" maps to product id "sc", and groups 2 to 4 append their number: "sc2", "sc3",
		// "sc4".
		if(currEL.grouped == "1"){
			if(Application.internetReachability == NetworkReachability.NotReachable) {
				GameManager.showPopUp("No internet Connectivity!", string.Empty, string.Empty, "OK");
			}else{
				BuyChecker("sc");
			}
		}else if(currEL.grouped == "2"){
			if(Application.internetReachability == NetworkReachability.NotReachable) {
				GameManager.showPopUp("No internet Connectivity!", string.Empty, string.Empty, "OK");
			}else{
				BuyChecker("sc2");
			}
		}else if(currEL.grouped == "3"){
			if(Application.internetReachability == NetworkReachability.NotReachable) {
				GameManager.showPopUp("No internet Connectivity!", string.Empty, string.Empty, "OK");
			}else{
				BuyChecker("sc3");
			}
		}else if(currEL.grouped == "4"){
			if(Application.internetReachability == NetworkReachability.NotReachable) {
				GameManager.showPopUp("No internet Connectivity!", string.Empty, string.Empty, "OK");
			}else{
				BuyChecker("sc4");
			}
		}
	} 
	
	public void BuyChecker(string prodID){
		// Passes the product id straight to IABAndroid.purchaseProduct; no result is handled here.
		IABAndroid.purchaseProduct(prodID);
	}
		
}
