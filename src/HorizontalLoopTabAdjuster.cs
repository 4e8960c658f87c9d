/*
 * Drives a horizontal strip of items that wraps around. On its first frame it clones every item
 * once to the right and once to the left, then places two border objects just past the outer
 * clones. While no touch is held, each Update moves one item that has passed a border to the
 * opposite end, so the list keeps its on-screen order. Touch messages drag the strip; on release
 * it either swings on (fast flick) or snaps the item nearest the measuring object onto it, and
 * then sends handleSelection to the page manager. _touchDown, _moveTab and _swingEffect decide
 * which easing Update runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class HorizontalLoopTabAdjuster : MonoBehaviour
{
	private Element _elem;
	private GameObject _hScrollFirst;
	private GameObject _hScrollLast;
	/// <summary>
	/// One less than the scroll count GameInfo reports for this type, page and subPart; used as the
	/// order of the last original item and as the number of clones made on each side.
	/// </summary>
	private int _hCount;
	private bool _moveTab;
	/// <summary>
	/// Set when a drag changed x; AdjustTab then snaps to the nearest measured object rather than
	/// to _currentDownObj.
	/// </summary>
	private bool _tabGotmoved;
	
	/// <summary>
	/// Items in left-to-right order: index 0 is kept as _hScrollFirst and the last entry as
	/// _hScrollLast by the wrap checks in Update.
	/// </summary>
	private List<GameObject> _horizontalList;
	
	private GameObject adjusterObj;
	private ScrollAdjuster adjusterScript;
	
	private GameObject _leftBorder;
	private GameObject _rightBorder;
	
	private GameObject _pageManager;
	private GameObject _currentDownObj;
	
	/// <summary>
	/// Offset already applied and target offset of the current ease; both start at 0, so each frame
	/// translates only by the change in _adjustFrom.
	/// </summary>
	private float _adjustFrom;
	private float _adjustTo;
	private float _startTime;
	private float _endTime;
	/// <summary>
	/// Holds the strip's x at touch down, then becomes the signed distance moved when the touch
	/// ends.
	/// </summary>
	private float _distCovered;
	private float _velocity;
	
	private bool _swingEffect;
	private bool _touchDown;
	private bool _firstTime = true;
	
	void Start ()
	{
		_elem = GameInfo.GetElement(gameObject.name);
		_hCount = GameInfo.GetScrollCount(_elem.type, _elem.page, _elem.subPart) - 1;
		

		adjusterObj = GameObject.Find(GameInfo.GetElement("hMeasure", 0, 0,_elem.page, string.Empty).name);
		adjusterScript = adjusterObj.GetComponent(typeof(ScrollAdjuster)) as ScrollAdjuster;
		
		_leftBorder = GameObject.Find (GameInfo.GetElement("leftB", 0, 0, _elem.page, _elem.subPart).name);
		_rightBorder = GameObject.Find (GameInfo.GetElement("rightB", 0, 0, _elem.page, _elem.subPart).name);
		
		_horizontalList = new List<GameObject>();
		
		_distCovered = 0;
		
		// Gathers the originals before any clones exist, skipping entries with order 0.
		foreach(Element ele in GameInfo.elementList)
		{
			if (ele.type == _elem.type && ele.order != 0 && ele.page == _elem.page && ele.subPart == _elem.subPart)
			{
				_horizontalList.Add(GameObject.Find (ele.name));
			}
		}
		_hScrollFirst = GameObject.Find (GameInfo.GetElement(_elem.type, 1, _elem.page, _elem.subPart).name);
		_pageManager = GameObject.Find(GameInfo.GetElement("manager", 0, _elem.page, string.Empty).name);
	}
	
	void Update ()
	{
		// The borders are switched off for the cloning frame; afterwards they are turned back on
		// and added to currentActiveObj whenever they are found inactive.
		if(_firstTime)
		{
			_leftBorder.active = false;
			_rightBorder.active = false;
			setClones();
			_firstTime = false;
		}
		else
		{
			if(!_leftBorder.active)
			{
				_leftBorder.active = true;
				GameInfo.currentActiveObj.Add (_leftBorder);
				_rightBorder.active = true;
				GameInfo.currentActiveObj.Add (_rightBorder);
			}
		}
		
		// Snap easing: Lerp covers 12*deltaTime of the remaining gap and the strip moves by just
		// that step. At 60 fps the factor is 0.2, so toward 1.0 the offset goes 0.2, 0.36, 0.488…
		// Once within 0.01, the remainder is applied so the total is exactly _adjustTo. The last
		// object in _objectToMesure is then reported to the page manager.
		if (_moveTab && !_touchDown)
		{
			var tempAdjust = _adjustFrom;
			
			_adjustFrom = Mathf.Lerp(_adjustFrom, _adjustTo, Time.deltaTime * 12);
			transform.Translate( _adjustFrom -  tempAdjust, 0, 0, Space.Self);
			
			if (Mathf.Abs(_adjustTo - _adjustFrom) < 0.01f)
			{
				_moveTab = false;
					transform.Translate( _adjustTo -  _adjustFrom , 0, 0, Space.Self);
									
				if(adjusterScript._objectToMesure.Count != 0)
				{
					Element el = GameInfo.GetElement((adjusterScript._objectToMesure[adjusterScript._objectToMesure.Count - 1]).name);
					_pageManager.SendMessage("handleSelection", el);
				}
			}
		}
		
		// Swing after a flick: same easing at rate 5 with a 0.03 tolerance; when done, the offsets
		// are cleared and AdjustTab snaps to the nearest item.
		if (_swingEffect && !_touchDown)
		{
			var tempAdjust = _adjustFrom;
			
			_adjustFrom = Mathf.Lerp(_adjustFrom, _adjustTo, Time.deltaTime * 5);
			
			transform.Translate( _adjustFrom -  tempAdjust, 0, 0, Space.Self);
			
			if (Mathf.Abs(_adjustTo - _adjustFrom) < 0.03f)
			{
				_swingEffect = false;
				transform.Translate( _adjustTo -  _adjustFrom , 0, 0, Space.Self);
				_velocity = 0;
				
				_adjustTo = 0;
				_adjustFrom = 0;
				
				AdjustTab();
			}
		}
		
		int index = 0;
		if(!_touchDown)
		{
			// Checking First Element
			
			Vector3 diff = Vector3.zero;
			
			// Left wrap: a negative dot between the item's right axis and the direction from the
			// left border to the item means the item lies beyond that border. It is moved one
			// localScale.x past _hScrollLast and to the end of the list. The break is required
			// because the list is changed inside the foreach, so at most one item wraps per frame.
			foreach(GameObject element in _horizontalList)
			{
				diff = element.transform.position - _leftBorder.transform.position;
				diff.Normalize();
				float dot = Vector3.Dot (diff, element.transform.right);

				if(dot < 0)
				{
					Vector3 newPos = new Vector3(_hScrollLast.transform.localPosition.x + _hScrollLast.transform.localScale.x,
					                             _hScrollLast.transform.localPosition.y, _hScrollLast.transform.localPosition.z);
					element.transform.localPosition = newPos;
					_hScrollLast = element;
					_horizontalList.RemoveAt(index);
					_horizontalList.Add(element);
					_hScrollFirst = _horizontalList[0];
					break;
				}
				index++;
			}
		
		
			// Checking Last Element
			
			for(int i = _horizontalList.Count - 1; i >= 0; i--)
			{
				diff = _horizontalList[i].transform.position - _rightBorder.transform.position;
				diff.Normalize();
				float dot = Vector3.Dot (diff, _horizontalList[i].transform.right);

				if(dot > 0)
				{
					Vector3 newPos = new Vector3(_hScrollFirst.transform.localPosition.x - _hScrollFirst.transform.localScale.x,
					                             _hScrollFirst.transform.localPosition.y, _hScrollFirst.transform.localPosition.z);
					_horizontalList[i].transform.localPosition = newPos;
					_hScrollFirst = _horizontalList[i];
					
					GameObject lastElem = _horizontalList[i];
					
					_horizontalList.RemoveAt(i);
					_horizontalList.Insert(0, lastElem);
					_hScrollLast = _horizontalList[_horizontalList.Count - 1];
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Appends clones of orders 1.._hCount, each one localScale.x right of the previous, then
	/// inserts clones of orders _hCount..1 at the front, each one width left. With originals A B C
	/// the list becomes A'' B'' C'' A B C A' B' C'.
	/// </summary>
	void setClones()
	{
		_hScrollFirst = GameObject.Find (GameInfo.GetElement(_elem.type, 1, _elem.page, _elem.subPart).name);
		_hScrollLast = GameObject.Find (GameInfo.GetElement(_elem.type, _hCount, _elem.page, _elem.subPart).name);

		for(int i = 1; i <= _hCount; i++)
		{
			Vector3 newPos = new Vector3(_hScrollLast.transform.position.x + _hScrollLast.transform.localScale.x,
			                             _hScrollLast.transform.position.y, _hScrollLast.transform.position.z);
			
			// Looks up the item of order i to copy.
			GameObject tempObj = GameObject.Find (GameInfo.GetElement(_elem.type, i, 0, _elem.page, _elem.subPart).name);
			
			GameObject newObj = createHorizontalObject(tempObj, newPos);
			
			newObj.transform.parent = gameObject.transform;
			_hScrollLast = newObj;
			_horizontalList.Add(newObj);
		}
		
		for(int i = _hCount; i > 0; i--)
		{
			Vector3 newPos = new Vector3(_hScrollFirst.transform.position.x - _hScrollFirst.transform.localScale.x,
			                             _hScrollFirst.transform.position.y, _hScrollFirst.transform.position.z);
			
			GameObject tempObj = GameObject.Find (GameInfo.GetElement(_elem.type, i, 0, _elem.page, _elem.subPart).name);
			
			GameObject newObj = createHorizontalObject(tempObj, newPos);
			
			GameInfo.currentActiveObj.Add(newObj);
			
			newObj.transform.parent = gameObject.transform;
			_hScrollFirst = newObj;
			_horizontalList.Insert (0, newObj);
		}
		
		// The borders sit 1.2 widths beyond the outermost clones.
		Vector3 borderPos = new Vector3(_hScrollLast.transform.position.x + _hScrollLast.transform.localScale.x * 1.2f,
		                               _hScrollLast.transform.position.y, _hScrollLast.transform.position.z);
		_rightBorder.transform.position = borderPos;
		
		borderPos = new Vector3(_hScrollFirst.transform.position.x - _hScrollFirst.transform.localScale.x * 1.2f,
		                       _hScrollFirst.transform.position.y, _hScrollFirst.transform.position.z);
		
		_leftBorder.transform.position = borderPos;
	}
	
	/// <summary>
	/// Cancels any running snap or swing and records the time and strip x that handleTouchedUp
	/// turns into a flick velocity.
	/// </summary>
	void handleTouchedDown(GameObject objDown)
	{
		_startTime = Time.time;
		_touchDown = true;
		_adjustTo = 0;
		_adjustFrom = 0;
		_velocity = 0;
		_tabGotmoved = false;
		_moveTab = false;
		_swingEffect = false;
		_distCovered = transform.position.x;
		_currentDownObj = objDown;
	}
	
	/// <summary>
	/// Moves the strip by the drag delta that InputData gives at the first item's depth; any x
	/// change between start and end counts as a drag.
	/// </summary>
	void moving(InputData inputD)
	{
		transform.Translate(inputD.GetDiffWorldPoint(_hScrollFirst.transform.localPosition.z, 0),0,0, Space.Self);
		
		if(inputD.startPos.x != inputD.endPos.x){
			_tabGotmoved = true;
		}
		
		if(inputD.GetDiffWorldPoint(_hScrollFirst.transform.position.z).x > 0)
		{
			movingRight();
		}
		else if(inputD.GetDiffWorldPoint(_hScrollFirst.transform.position.z).x < 0)
		{
			movingLeft();
		}
	}
	
	void movingRight()
	{
		// Don't Do anything
	}
	
	void movingLeft()
	{
		// Don't Do anything
	}

	/// <summary>
	/// Copies the newest existing copy of the item, found through lastClonePresent, so clones
	/// chain: "A" gives "A(Clone)", which then gives "A(Clone)(Clone)". The new Element's name
	/// matches the name Unity gives the instantiated object, which lets GameObject.Find locate it
	/// later. isClone is 1 when copying an original and 2 when copying a clone.
	/// </summary>
	GameObject createHorizontalObject(GameObject originalObj, Vector3 worldPos)
	{
		Element el = lastClonePresent(GameInfo.GetElement(originalObj.name));
		GameObject obj = GameObject.Find (el.name);
		int index = 1;

		if(el.name.Contains ("(Clone)"))
		{
			index++;
		}

		Element newElement = (Element)ScriptableObject.CreateInstance("Element");
		newElement.name = el.name + "(Clone)";
		newElement.grouped = el.grouped;
		newElement.type = el.type;
		newElement.page = el.page;
		newElement.subPart = el.subPart;
		newElement.order = el.order;
		newElement.isClone = index;
		newElement.screenPos = Camera.main.WorldToScreenPoint(worldPos);
		newElement.screenScale = el.screenScale;
		GameInfo.elementList.Add(newElement);
		
		if(newElement.page == "career")
		{
			CareerManager._careerList.Add(newElement);	
		}
		
		Object.Destroy(newElement);
		newElement = null;
		
		// Disabling PlaceAccordingToResolution on the original before Instantiate means every copy
		// made from it starts with that component disabled.
		if(index == 1)
		{
			PlaceAccordingToResolution place = obj.GetComponent(typeof(PlaceAccordingToResolution)) as PlaceAccordingToResolution;
			place.enabled = false;
		}
		
	    GameObject newObj = (GameObject) Instantiate(obj, worldPos, obj.transform.localRotation);
		GameInfo.objectList.Add(newObj);
		
		return newObj;
	}
	
	Element lastClonePresent(Element el)
	{
		return GameInfo.GetLastClone(el.type, el.order, el.page, el.subPart);
	}
	
	/// <summary>
	/// The velocity is the distance moved (sign flipped when the camera faces -z) divided by the
	/// hold time. Example: 2 units in 0.2 s gives 10, which is above 7, so the strip swings a
	/// further 2 units. Slower releases snap at once.
	/// </summary>
	void handleTouchedUp()
	{
		_endTime = Time.time;
		
		int dir = Vector3.Dot(Camera.main.transform.forward, Vector3.forward) > 0 ? 1 : -1; 
		 
		_distCovered = transform.position.x - _distCovered;
		
		_distCovered = _distCovered * dir;
		
		_velocity = _distCovered/(_endTime - _startTime);
		
		if(Mathf.Abs(_velocity) > 7)
		{
			if(_velocity < 0)
			{
				_adjustFrom = 0;
				_adjustTo = _distCovered * 1;
				_swingEffect = true;
			}
			else if(_velocity > 0)
			{
				_adjustFrom = 0;
				_adjustTo = _distCovered * 1;
				_swingEffect = true;
			}
		}
		else
		{
			AdjustTab();
		}
		
		_distCovered = 0;
		_touchDown = false;
	}
	
	/// <summary>
	/// After a drag, picks the object in _objectToMesure closest to the measuring object; only
	/// objects under 1000 units away can be picked. Without a drag it uses _currentDownObj. The
	/// signed gap becomes the eased move. Example: measure at x 0 and nearest item at x -0.5 with
	/// the camera facing +z gives diff.x 0.5 and distance +0.5. A zero distance still sets
	/// _moveTab, so handleSelection is still sent.
	/// </summary>
	void AdjustTab()
	{
		_adjustFrom = 0;
		_adjustTo = 0;
		
		float distance = 0;
		
		Vector3 currentPos = adjusterObj.transform.position;
		
		int dir = Vector3.Dot(Camera.main.transform.forward, Vector3.forward) > 0 ? 1 : -1; 

		if(_tabGotmoved)
		{
			float smallDist = 1000;
			foreach(GameObject obj in adjusterScript._objectToMesure)
			{
				float mag = (obj.transform.position - currentPos).magnitude;
				if(mag < smallDist)
				{
					smallDist = mag;
					Vector3 diff = currentPos - obj.transform.position;
					distance = diff.x > 0 ? diff.magnitude * dir : -diff.magnitude * dir;
					_currentDownObj = obj;
				}
			}
		}
		else
		{
			Vector3 diff = currentPos - _currentDownObj.transform.position;
			distance = diff.x > 0 ? diff.magnitude * dir : -diff.magnitude * dir;
		}
		
		if(distance < 0)
		{
			_adjustFrom = 0;
			_adjustTo = distance;
			_moveTab = true;
		}
		else if(distance > 0)
		{
			_adjustFrom = 0;
			_adjustTo = distance;
			_moveTab = true;
		}
		else if(distance == 0)
		{
			_adjustFrom = 0;
			_adjustTo = 0;
			_moveTab = true;
		}
		
		_tabGotmoved = false;
	}
	
	/// <summary>
	/// Removes the first entry whose name equals obj's name; the break is required because the list
	/// is changed inside the foreach.
	/// </summary>
	void DeleteFromList(GameObject obj)
	{
		int index = 0;
		foreach(GameObject element in _horizontalList)
		{
			if(element.name == obj.name)
			{
				_horizontalList.RemoveAt(index);
				break;
			}
			index++;
		}
	}
}
