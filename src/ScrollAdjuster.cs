/*
 * Keeps a list of the objects now inside this object's trigger collider; the stats and upgrade
 * pages clear it when they reset their scroll views.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollAdjuster : MonoBehaviour {
	
	public List<GameObject> _objectToMesure;
	// Use this for initialization
	void Start () {
		_objectToMesure = new List<GameObject>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other){
		_objectToMesure.Add(other.gameObject);
	}
	
	void OnTriggerExit(Collider other){
		removeObject (other.gameObject);
	}
	
	void removeObject(GameObject obj){
		int i=0;
		foreach(GameObject temp in _objectToMesure){
			// Matches by name and removes only the first match, then breaks at once so the changed
			// list is not enumerated further.
			if(temp.name == obj.name){
				_objectToMesure.RemoveAt(i);
				break;
			}
			i++;
		}
	}
	
	
	// Messages
	void clicked(){
	}
	
	void touchedMove(InputData inputD){
	}
	
	void touchedUp(){
	}
	
	void touchedDown(){
	}
	
}
