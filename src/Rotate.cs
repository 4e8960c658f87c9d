/*
 * Spins the object about its Y axis. FixedUpdate turns it a fixed step on each tick, and
 * horizontal mouse drags add to the same angle unless InputManager.onInterface is set.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	
	float startPosX,prevPosX, endPosX, diffX;
	bool _onTouchDown=false;
	public float distance = 5.0f;
	public float xSpeed = 120.0f;
	public float ySpeed = 100.0f;
	
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
	public float distanceMin = .5f;
	public float distanceMax = 15f;
	
	float x = 0.0f;
	public float y = 0.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate(){
		y-=0.2f;
		transform.localRotation = Quaternion.Euler(0, -y, 0);
	}
	
	void OnGUI(){
		if(Event.current.type == EventType.mouseDrag){
			if(!_onTouchDown){
				startPosX = Input.mousePosition.x;
				prevPosX = Input.mousePosition.x;	
				_onTouchDown = true;
			}
			endPosX = Input.mousePosition.x;
			diffX = endPosX - prevPosX;
			if(!InputManager.onInterface){
				// A 10-pixel drag with ySpeed 100 and deltaTime 0.02 adds 10*100*0.02*0.09 = 1.8
				// degrees.
				y = y + ((diffX*ySpeed*Time.deltaTime)*0.09f);
			}
			prevPosX = endPosX;
		}
		if(Event.current.type == EventType.mouseUp){
			_onTouchDown = false;
			prevPosX=0;
			diffX=0;
			startPosX=0;
			endPosX=0;
		}
	}
}
