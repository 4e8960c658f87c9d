/*
 * Scrolls a bounded horizontal strip by touch and snaps it so that an item sits on the measuring
 * object. A drag is applied only while the strip's ends are still beyond the measuring object. A
 * fast flick continues with a swing of 90% of the dragged distance. Slow releases, finished swings
 * and slideToSelected go through AdjustTab, whose eased move ends by sending handleSelection to
 * the page manager. While idle, Update snaps back to the end item when the strip has moved past
 * either end.
 */
using UnityEngine;

public class HorizontalTabAdjuster : MonoBehaviour
{
	private Element _elem;
	private GameObject _hScrollFirst;
	private GameObject _hScrollLast;
	private int _hCount;
	private bool _moveTab;
	private bool _tabGotmoved;
	
	private GameObject adjusterObj;
	private ScrollAdjuster adjusterScript;
	
	private GameObject _pageManager;
	private GameObject _currentDownObj;
	
	private float _adjustFrom;
	private float _adjustTo;
	private float _startTime;
	private float _endTime;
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
		
		_hScrollFirst = GameObject.Find (GameInfo.GetElement(_elem.type, 1, _elem.page, _elem.subPart).name);
		// The original items of order 1 and _hCount mark the strip's ends for the bounds checks.
		_hScrollLast = GameObject.Find (GameInfo.GetElement(_elem.type, _hCount, _elem.page, _elem.subPart).name);
		
		_pageManager = GameObject.Find(GameInfo.GetElement("manager", 0, _elem.page, string.Empty).name);
	}
	
	void Update ()
	{
		// Lerp covers 12*deltaTime of the remaining gap each frame. Once within 0.01, the rest is
		// applied so the total equals _adjustTo, and the last measured object is reported.
		if (_moveTab && !_touchDown)
		{
			var tempAdjust = _adjustFrom;
			
				_adjustFrom = Mathf.Lerp(_adjustFrom, _adjustTo, Time.deltaTime * 12);
				transform.Translate((_adjustFrom - tempAdjust),0,0, Space.Self);
			
			if (Mathf.Abs(_adjustTo - _adjustFrom) < 0.01f)
			{
				_moveTab = false;
					transform.Translate((_adjustTo - _adjustFrom),0,0, Space.Self);
				
				if(adjusterScript._objectToMesure.Count != 0)
				{
					Element el = GameInfo.GetElement((adjusterScript._objectToMesure[adjusterScript._objectToMesure.Count - 1]).name);
					_pageManager.SendMessage("handleSelection", el);
				}
			}
		}
		// Flick swing at rate 5 with a 0.03 tolerance, then a snap through AdjustTab.
		if (_swingEffect && !_touchDown)
		{
			var tempAdjust = _adjustFrom;
			
				_adjustFrom = Mathf.Lerp(_adjustFrom, _adjustTo, Time.deltaTime * 5);
				transform.Translate((_adjustFrom - tempAdjust),0,0, Space.Self);
			
			if (Mathf.Abs(_adjustTo - _adjustFrom) < 0.03f)
			{
				_swingEffect = false;
					transform.Translate((_adjustTo - _adjustFrom),0,0, Space.Self);
				_velocity = 0;
				
				_adjustTo = 0;
				_adjustFrom = 0;
				
				AdjustTab();
			}
		}
		
		
		// Bounds: if the last item is left of the measuring object, or the first item is right of
		// it, and nothing is animating or touched, the strip snaps back onto that end item.
		// Clearing _tabGotmoved makes AdjustTab use _currentDownObj.
		if(_hScrollLast.transform.position.x < adjusterObj.transform.position.x && !_touchDown 
			&& !_moveTab && !_swingEffect)
		{
			_tabGotmoved = false;
			_currentDownObj = _hScrollLast;
			AdjustTab();
		}
		else if(_hScrollFirst.transform.position.x > adjusterObj.transform.position.x && !_touchDown 
			&& !_moveTab && !_swingEffect)
		{
			_tabGotmoved = false;
			_currentDownObj = _hScrollFirst;
			AdjustTab();
		}
	}
	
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
		_distCovered = 0;
		_currentDownObj = objDown;
	}
	
	void moving(InputData inputD)
	{
		// Rightward drags apply only while the first item is at or left of the measuring object;
		// leftward drags apply only while the last item is right of it.
		if(inputD.GetDiffWorldPoint(_hScrollFirst.transform.position.z, 0) > 0)
		{
			if(_hScrollFirst.transform.position.x <= adjusterObj.transform.position.x)
			{
				transform.Translate(inputD.GetDiffWorldPoint(_hScrollFirst.transform.localPosition.z, 0),0,0, Space.Self);
			}
		}
		else if(inputD.GetDiffWorldPoint(_hScrollFirst.transform.position.z, 0) < 0)
		{
			if(_hScrollLast.transform.position.x > adjusterObj.transform.position.x)
			{
				transform.Translate(inputD.GetDiffWorldPoint(_hScrollFirst.transform.localPosition.z, 0),0,0, Space.Self);
			}
		}
		// Total drag distance in world units, sign flipped when the camera faces -z;
		// handleTouchedUp divides it by the hold time.
		if(inputD.startPos.x != inputD.endPos.x){
			int dir = Vector3.Dot(Camera.main.transform.forward, Vector3.forward) > 0 ? 1 : -1; 

			_tabGotmoved = true;
			_distCovered = inputD.GetDistanceCoveredWorld(_hScrollFirst.transform.position.z, 0) * dir;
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
	
	Element lastClonePresent(Element el)
	{
		return GameInfo.GetLastClone(el.type, el.order, el.page, el.subPart);
	}
	
	/// <summary>
	/// Example: 3 units in 0.1 s gives a velocity of 30, above 20, so the strip swings 2.7 units;
	/// otherwise it snaps.
	/// </summary>
	void handleTouchedUp()
	{
		_endTime = Time.time;
		
		_velocity = _distCovered/(_endTime - _startTime);
		
		if(Mathf.Abs(_velocity) > 20)
		{
			if(_velocity < 0)
			{
				_adjustFrom = 0;
				_adjustTo = _distCovered * 0.9f;
				_swingEffect = true;
			}
			else if(_velocity > 0)
			{
				_adjustFrom = 0;
				_adjustTo = _distCovered * 0.9f;
				_swingEffect = true;
			}
		}
		else
		{
			AdjustTab();
		}
		
		_distCovered = 0.0f;
		_touchDown = false;
	}
	
	/// <summary>
	/// Chooses the nearest measured object after a drag, or else _currentDownObj, and starts an
	/// eased move by the signed gap, even when that gap is zero.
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
	/// Snaps onto objDown without a touch: with _tabGotmoved false, AdjustTab measures from objDown
	/// itself.
	/// </summary>
	void slideToSelected(GameObject objDown)
	{
		_adjustTo = 0;
		_adjustFrom = 0;
		_velocity = 0;
		_tabGotmoved = false;
		_moveTab = false;
		_distCovered = 0;
		_currentDownObj = objDown;
		AdjustTab();	
	}
}
