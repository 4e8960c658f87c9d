/*
 * Places and scales the object from screen-space values that GameInfo stores for its name, so the
 * object keeps the same share of the view at any resolution. Start turns those values into 0-1
 * fractions of targetWidth and targetHeight. It then finds the screen's world-space corners at the
 * object's depth and maps the fractions onto that span.
 */
using UnityEngine;

public class PlaceAccordingToResolution : MonoBehaviour {
	
	public bool affectPosition;
	public bool affectScale;
	public float xPositionPercentage, yPositionPercentage; //0-1
	private float zPosition;
	private Camera _mainCamera;
	
	public float addOffsetX;
	
	public float targetWidth, targetHeight, actualXLength=1, actualYLength=1;
	
	string _objectName;
	Element _elem;
	Vector3 _scalePercentage;
	// Use this for initialization
	void Awake () {
		_mainCamera = Camera.main;
		xPositionPercentage += addOffsetX;
	}
	void Start () {
		
		_objectName = this.gameObject.name;
		_elem = GameInfo.GetElement(_objectName);
		
		// Fractions of the design size: with targetWidth 800 and screenPos.x 200,
		// xPositionPercentage is 0.25.
		xPositionPercentage = _elem.screenPos.x/targetWidth;
		yPositionPercentage = _elem.screenPos.y/targetHeight;
		zPosition = _elem.screenPos.z;
		
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, zPosition);
		
		_scalePercentage.x = _elem.screenScale.x/targetWidth;
		_scalePercentage.y = _elem.screenScale.y/targetHeight;
		_scalePercentage.z = 1f;
		
		// The depth passed is the object's z offset from the camera, so both corners lie on the
		// plane the object sits in.
		Vector3 bottomLeft = _mainCamera.ScreenToWorldPoint(new Vector3(0, 0,transform.localPosition.z - _mainCamera.transform.position.z));
		Vector3 topRight = _mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, transform.localPosition.z - _mainCamera.transform.position.z));
		
		float xLength = topRight.x - bottomLeft.x;
		float yLength = topRight.y - bottomLeft.y;
		
		if(affectPosition){
			// With bottomLeft.x -5 and xLength 10, a fraction of 0.25 puts the object at x = -2.5.
			this.transform.position = new Vector3((bottomLeft.x + (xLength * xPositionPercentage)), (bottomLeft.y + (yLength*yPositionPercentage)), topRight.z );
		}
		
		if(affectScale){
			this.transform.localScale = new Vector3((_scalePercentage.x *  (xLength/actualXLength)), (_scalePercentage.y *  (yLength/actualYLength)), transform.localScale.z );
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
