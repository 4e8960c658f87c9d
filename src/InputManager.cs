using UnityEngine;

/// <summary>
/// Turns mouse or touch events into messages sent to the object under the pointer: touchedDown,
/// touchedMove with the InputData, touchedUp and clicked.
/// </summary>
public class InputManager : MonoBehaviour
{
	
	private bool _isTouchDown = false;
	private InputData _input = null;
	
	private GameObject _touchDownObj = null;
	private GameObject _touchUpObj = null;
	
	/// <summary>
	/// True while a press began on a hit object; cleared on release.
	/// </summary>
	public static bool onInterface;
	public static bool camMove = true;
	//messages sent to objects - clicked, touchedDown, touchedUp, touchedMove
	
	void Awake ()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		_input = (InputData)ScriptableObject.CreateInstance("InputData");	
		camMove = true;
		onInterface = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// camMove stays true until the main camera's animation finishes, and input is ignored
		// until then.
		if (camMove && Camera.mainCamera.animation != null) {
			if (!Camera.mainCamera.animation.isPlaying) {
				camMove = false; // check the isPlay for the camera animation,it is complete it is set to false
				// Achievement checks run once the camera has settled, and only when an
				// achieveStatus object exists in the scene.
				if (GameObject.Find ("achieveStatus") != null) {
					AchievementStatus.checkForAchievement ();
				}
			}
		} else if (camMove) {
			camMove = false;
		}
	}
	
	void OnGUI ()
	{
		//to avoid touching game when its switching to scroll page
		if (camMove == false) {
			//touched Down
			if (Event.current.type == EventType.MouseDown && !_isTouchDown) {
				_input.startPos = Input.mousePosition;
				_input.endPos = Input.mousePosition;
				_input.prevPos = Input.mousePosition;
				
				_touchDownObj = castRay ();
				
				if (_touchDownObj != null) {
					handleDownObject (_touchDownObj);
					onInterface = true;
				}
				
				_isTouchDown = true;
			}
			
			//touched Move
			if (Event.current.type == EventType.MouseDrag) {
				// A drag can arrive with no prior MouseDown, so it is treated as the press here.
				if (!_isTouchDown) {//using this to prevent from drag without mouseDown - for PC(mouse)
					_input.startPos = Input.mousePosition;
					_input.endPos = Input.mousePosition;
					_input.prevPos = Input.mousePosition;
				
					_touchDownObj = castRay ();
				
					if (_touchDownObj != null) {
						handleDownObject (_touchDownObj);
						onInterface = true;
					}
				
					_isTouchDown = true;
				}
			
				_input.endPos = Input.mousePosition;
			
				// A drag that has not left the start point sends no move message, and prevPos only
				// advances after a real move, so GetDiffScreenPoint is the step since the last
				// sent move.
				if (_input.endPos != _input.startPos) {
					if (_touchDownObj != null) {
						handleDragObject (_touchDownObj, _input);
					}
				
					_input.prevPos = _input.endPos;
				}
			}
		
			//touched Up
			if (Event.current.type == EventType.MouseUp) {
				_touchUpObj = castRay ();//casting to check up and down object are same
			
				// A click needs press and release on the same object; releasing elsewhere still
				// sends touchedUp to the pressed object.
				if (_touchDownObj != null && _touchUpObj == _touchDownObj) {
					objectClicked (_touchDownObj);
				}
			
				if (_touchDownObj != null) {
					handleUpObject (_touchDownObj);
				}
			
				_isTouchDown = false;
				_touchDownObj = null;
				_touchUpObj = null;
				onInterface = false;
			
				// Positions are cleared so the next gesture never reads stale values.
				_input.startPos = _input.prevPos = _input.endPos = Vector3.zero;
			}
		}
	}
	
	void handleDownObject (GameObject obj)
	{
		if (obj.active) {
			obj.SendMessage ("touchedDown");
		}
	}
	
	void handleUpObject (GameObject obj)
	{
		if (obj.active) {
			obj.SendMessage ("touchedUp");
		}
	}
	
	
	void handleDragObject (GameObject obj, InputData inputD)
	{
		if (obj.active) {
			obj.SendMessage ("touchedMove", inputD);
		}
	}
	
	GameObject castRay ()
	{
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		// Only colliders within 30 world units of the camera can receive input.
		Physics.Raycast (ray, out hit, 30.0f);
		if (hit.transform != null) {
			return (hit.transform.gameObject);
		}
		return null;
	}
	
	void objectClicked (GameObject obj)
	{
		if (obj.active) {
			obj.SendMessage ("clicked");
		}
	}
}
