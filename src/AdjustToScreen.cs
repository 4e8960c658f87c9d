using UnityEngine;

/// <summary>
/// Places and scales an object from screen coordinates, taken from the element data or from its
/// current spot, optionally scaled by the screen aspect factors.
/// </summary>
public class AdjustToScreen : MonoBehaviour {
	// check xml
	public bool readXML = true;
	// z value
	public float zValue = GameInfo.defaultZValue;
	// align xy
	public bool alignXY = false;
	// align wh
	public bool alignWH = false;
	// obj name
	private string _objectName;
	// element
	private Element _elem;
	// position
	private Vector3 _screenPosition;
	// dimension
	private Vector3 _screenScale;
	
	//initialization
	void Start() {
		
		_objectName = gameObject.name;
		
		if(readXML){
			_elem = GameInfo.GetElement(_objectName);
			_screenPosition.x = _elem.screenPos.x;
			_screenPosition.y = _elem.screenPos.y;
			_screenPosition.z = _elem.screenPos.z;
			_screenScale.x = _elem.screenScale.x;
			_screenScale.y = _elem.screenScale.y;
			// 100 on z keeps screenToWorldScale from dividing the depth; that method sets z to 1
			// anyway.
			_screenScale.z = 100;
		}else{
			// Without element data the current world position is turned into screen space, with a
			// fixed depth of zValue.
			_screenPosition = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			_screenPosition.z = zValue;
			_screenScale = gameObject.transform.localScale * 100;
		}
		
		//align position
		if(alignXY){
			_screenPosition.x *= GameInfo.aspectWidth;
			_screenPosition.y *= GameInfo.aspectHeight;
			// _elem is only set when readXML is true, so the element type is checked only then.
			if(readXML && _elem.type ==  "hScroll"){
				_screenPosition.z *= GameInfo.aspectWidth;	
			}
		}
		//align dimention
		if(alignWH){
			_screenScale.x *= GameInfo.aspectWidth;
			_screenScale.y *= GameInfo.aspectHeight;
		}
		
		//set new position and scale		
		gameObject.transform.position = Camera.main.ScreenToWorldPoint(_screenPosition);
		gameObject.transform.localScale = screenToWorldScale(_screenScale);
		
		if(readXML){
			checkElementType();
		}
	}

		
	//update
	void Update () {
	}
	
	void checkElementType(){
		if(_elem.type == "vScroll" && _elem.grouped == "city"){
			gameObject.transform.parent = GameObject.Find("vScrollCity").transform;
		}else if(_elem.type == "hScroll" && _elem.grouped == "city"){
			gameObject.transform.parent = GameObject.Find("hScrollCity").transform;
		}
	}
		
	/// <summary>
	/// Screen scale is stored as percent; e.g. 150 becomes 1.5 and z is forced to 1.
	/// </summary>
	Vector3 screenToWorldScale(Vector3 scale){
		scale.x /= 100f;
		scale.y /= 100f;
		scale.z = 1f;
		return scale;
	}
}
