/*
 * Drives a vertical scroll list. Touch handlers drag it with the finger, a fast release starts an
 * eased swing, and AdjustTab then eases the list so an item lines up with the vMeasure marker.
 * When that snap ends, the last object in the ScrollAdjuster's measured list is sent to the page
 * manager as handleSelection. Update also snaps back to the first or last item when the list is
 * dragged past either end. While _touchDown is set, all easing pauses.
 */
using UnityEngine;

public class VerticalTabAdjuster : MonoBehaviour {

	private GameObject adjusterObj;
	private ScrollAdjuster adjusterScript;
	
	private Element _elem;
	private GameObject _vScrollFirst;
	private GameObject _vScrollLast;
	/// <summary>
	/// Index of the last item, because items are fetched from index 1; for example, a count of 5
	/// gives 4.
	/// </summary>
	private int _vCount;

	private bool _moveTab = false;
	private bool _tabGotmoved = false;
	private GameObject _currentDownObj;

	/// <summary>
	/// Eased offset travelled so far and the target offset, both measured from where the current
	/// ease began.
	/// </summary>
	private float _adjustFrom; 
	private float _adjustTo;

	private float _startTime;
	private float _endTime;
	private float _distCovered;
	private float _velocity ;
	
	private GameObject _pageManager;
	private bool _swingEffect = false;
	private bool _touchDown = false;
	
	// Use this for initialization
	void Start () {
		_elem = GameInfo.GetElement(gameObject.name);
		_vCount = (GameInfo.GetScrollCount(_elem.type,_elem.page,_elem.subPart) - 1);
		adjusterObj = GameObject.Find(GameInfo.GetElement("vMeasure",0,0,_elem.page,string.Empty).name);
		adjusterScript = adjusterObj.GetComponent(typeof(ScrollAdjuster)) as ScrollAdjuster;
		
		_vScrollFirst = GameObject.Find(GameInfo.GetElement(_elem.type,1,_elem.page,_elem.subPart).name);
		_vScrollLast = GameObject.Find(GameInfo.GetElement(_elem.type,_vCount,_elem.page,_elem.subPart).name);
	
		_pageManager = GameObject.Find(GameInfo.GetElement("manager",0,_elem.page,string.Empty).name);

	}
	
	// Update is called once per frame
	void Update () {
		if(_swingEffect && !_touchDown)
		{
			float _adjustFromTemp = _adjustFrom;
			// Each frame closes a fixed fraction of the remaining gap. At 60 fps the factor is
			// about 0.083, so a gap of 10 shrinks to about 9.17, and translating by the change
			// moves the list only by this frame's step.
			_adjustFrom = Mathf.Lerp(_adjustFrom,_adjustTo,Time.deltaTime*5f);
			
			transform.Translate(0f,(_adjustFrom - _adjustFromTemp),0f,Space.Self);
			
			if(Mathf.Abs(_adjustTo - _adjustFrom) < 0.03f) 
			{
				_swingEffect = false;
				// The last translate lands exactly on the target, and AdjustTab then snaps to an
				// item.
				transform.Translate(0f,(_adjustTo - _adjustFrom),0f,Space.Self);
				_velocity = 0f;
				_adjustTo = 0f;
				_adjustFrom = 0f;
				AdjustTab();
			}
		}
		if(_moveTab && !_touchDown)
		{
			float _adjustFromTemp = _adjustFrom;
			// Snapping uses a faster factor and a tighter stop than the swing.
			_adjustFrom = Mathf.Lerp(_adjustFrom,_adjustTo,Time.deltaTime*12f);
			
			transform.Translate(0f,(_adjustFrom - _adjustFromTemp),0f,Space.Self);
			
			if(Mathf.Abs(_adjustTo - _adjustFrom) < 0.01f) 
			{
				_moveTab = false;
				transform.Translate(0f,(_adjustTo - _adjustFrom),0f,Space.Self);
				
				// A selection is reported only when the measurer holds objects, and its last entry
				// is taken as selected.
				if(adjusterScript._objectToMesure.Count != 0)
				{
					Element currEL = GameInfo.GetElement(	
						adjusterScript._objectToMesure[adjusterScript._objectToMesure.Count - 1].name);
					_pageManager.SendMessage("handleSelection",currEL);
				}
			}
		}
		
		// The last item above the marker, or the first below it, means the list is overscrolled,
		// so it snaps to that end item. AdjustTab sets _moveTab, which keeps this from firing
		// again until the snap ends.
		if(_vScrollLast.transform.position.y > adjusterObj.transform.position.y && !_touchDown && !_moveTab && !_swingEffect)
		{
			_tabGotmoved = false;
			_currentDownObj =  _vScrollLast;
			AdjustTab();
		}
		else if(_vScrollFirst.transform.position.y < adjusterObj.transform.position.y && !_touchDown && !_moveTab && !_swingEffect)
		{
			_tabGotmoved = false;
			_currentDownObj =  _vScrollFirst;
			AdjustTab();
		}
	}
	
	/// <summary>
	/// Resets all motion state so a touch interrupts any swing or snap, and keeps the start time
	/// for the release velocity.
	/// </summary>
	private void handleTouchedDown(GameObject objDown)
	{
		_startTime = Time.time;
		_touchDown = true;
		_adjustTo = 0f;
		_adjustFrom = 0f;
		_velocity = 0f;
		_tabGotmoved = false;
		_moveTab = false;
		_swingEffect = false;
		_distCovered = 0f;
		_currentDownObj = objDown;
	}
	
	private void moving(InputData inputD)
	{
		// The drag is applied only within bounds: a negative move only while the first item is
		// above the marker, a positive move only while the last item is below it.
		if (inputD.GetDiffWorldPoint(_vScrollFirst.transform.position.z, 1) < 0)
		{
			if (_vScrollFirst.transform.position.y > adjusterObj.transform.position.y)
			{
				transform.Translate(0f, inputD.GetDiffWorldPoint(_vScrollFirst.transform.localPosition.z, 1), 0f,Space.Self);
			}
		}
		else if (inputD.GetDiffWorldPoint(_vScrollFirst.transform.position.z, 1) > 0)
		{
			if (_vScrollLast.transform.position.y < adjusterObj.transform.position.y)
			{
				transform.Translate(0f, inputD.GetDiffWorldPoint(_vScrollFirst.transform.localPosition.z, 1), 0,Space.Self);
			}
		}
		// Any vertical change marks a drag, so release snaps to the nearest item instead of the
		// touched one.
		if(inputD.startPos.y != inputD.endPos.y)
		{
			_tabGotmoved = true;
			int signVal = 1;
			
			if(Vector3.Dot(Camera.main.transform.forward, Vector3.forward) > 0)
				signVal = 1;
			else 
				signVal = 1;
			_distCovered = inputD.GetDistanceCoveredWorld(_vScrollFirst.transform.position.z, 1) * signVal;
		}
	}
	
	private void handleTouchedUp()
	{
		_endTime = Time.time;
		// Velocity is drag distance over touch duration; for example, 60 units over 0.02 s gives
		// 3000, which is just short of a swing.
		_velocity = _distCovered/(_endTime - _startTime);
		
		if(Mathf.Abs(_velocity) > 3000f)
		{
			if(_velocity < 0)
			{
				_adjustFrom = 0f;
				_adjustTo = _distCovered * 3f;
				_swingEffect = true;
			}
			else if(_velocity > 0)
			{
				_adjustFrom = 0f;
				_adjustTo = _distCovered * 3f;
				_swingEffect = true;
			}
		}
		else
		{
			AdjustTab();
		}
		
		_distCovered = 0f;
		_touchDown = false;
	}
	
	private void AdjustTab()
	{
		_adjustFrom = 0f;
		_adjustTo = 0f;
		Vector3 currentPos = adjusterObj.transform.position;
		
		int signVal = 1;
			
		if(Vector3.Dot(Camera.main.transform.forward, Vector3.forward) > 0)
			signVal = 1;
		else 
			signVal = 1;
			
		float adjustDist = 0;
		
		
		if(_tabGotmoved)
		{
			// Items farther than 1000 units are never chosen; if none is closer, adjustDist stays
			// 0.
			float minDist = 1000f;
			foreach (GameObject obj in adjusterScript._objectToMesure) 
			{
				float dist = (obj.transform.position- currentPos).magnitude;
				if(dist < minDist)
				{
					minDist = dist;
					Vector3 finalVect = currentPos - obj.transform.position;
					// Uses full 3D distance, signed by the vertical offset: positive when the
					// marker is above the item.
					adjustDist = (finalVect.y > 0) ? (finalVect.magnitude *signVal) : -finalVect.magnitude *signVal;
					_currentDownObj = obj;
				}
			}
		}
		else
		{
			Vector3 finalVect = currentPos - _currentDownObj.transform.position;
			adjustDist = (finalVect.y > 0) ? (finalVect.magnitude *signVal) : -finalVect.magnitude *signVal;
		}
		
		// Every branch starts a snap, even at zero offset, so the selection step in Update still
		// runs.
		if(adjustDist < 0)
		{
			_adjustFrom = 0f;
			_adjustTo = adjustDist ;
			_moveTab = true;
		}
		else if(adjustDist > 0)
		{
			_adjustFrom = 0f;
			_adjustTo = adjustDist;
			_moveTab = true;
		}
		else if(adjustDist == 0)
		{
			_adjustFrom = 0f;
			_adjustTo = 0f ;
			_moveTab = true;
			
		}
		_tabGotmoved = false;
	}
	/// <summary>
	/// Snaps to objDown without a drag; with _tabGotmoved false, AdjustTab targets that object
	/// rather than the nearest one.
	/// </summary>
	private void slideToSelected(GameObject objDown)
	{
		_adjustTo = 0f;
		_adjustFrom = 0f;
		_velocity = 0f;
		_tabGotmoved = false;
		_moveTab = false;
		_distCovered = 0f;
		_currentDownObj = objDown;
		AdjustTab();
	}
}
