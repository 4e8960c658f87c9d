/*
 * Steps through a horizontal row of child elements, wrapping at either end, and slides this object
 * along its local x so the chosen child lines up with the page's hMeasure object. moveForward and
 * moveBackward update _currentCount, look up that child by index, measure its offset with
 * AdjustTab, translate, and send handleSelection to the page manager. Start must run first.
 */
using UnityEngine;

public class HorizontalChildAdjuster : MonoBehaviour
{
	Element _elem; 
	GameObject 		_hChildFirst;
	GameObject 		_hChildLast;
	
	int				_hCount;
	
	GameObject		adjusterObj;
	ScrollAdjuster	adjusterScript;
	bool			_firstTime = true;

	GameObject 		_pageManager;

	GameObject 		_currentDownObj;
	
	int				_currentCount;
	// Use this for initialization
	void Start ()
	{
		_elem = GameInfo.GetElement(gameObject.name);
		// Child indices run from 1 to _hCount. A scroll count of 5 gives children 1 to 4.
		_hCount = GameInfo.GetScrollCount(_elem.type,_elem.page,_elem.subPart) - 1;
		
		adjusterObj = GameObject.Find(GameInfo.GetElement("hMeasure",0,0,_elem.page,string.Empty).name);
		
		adjusterScript = adjusterObj.GetComponent(typeof(ScrollAdjuster)) as ScrollAdjuster;
		
		_hChildFirst = GameObject.Find(GameInfo.GetElement(_elem.type, 1, _elem.page, _elem.subPart).name);
		_hChildLast = GameObject.Find(GameInfo.GetElement(_elem.type, _hCount, _elem.page, _elem.subPart).name);
		_pageManager = GameObject.Find(GameInfo.GetElement("manager",0, _elem.page,string.Empty).name);
	
		_currentCount = 1;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	public void	moveForward()
	{
		_currentCount++;
		// With _hCount 4, moving forward from 4 wraps to 1.
		if(_currentCount > _hCount)
		{
			_currentCount = 1;
		}
		
		Element	nextElem = GameInfo.GetElement(_elem.type,_currentCount,_elem.page,_elem.subPart);
		GameObject	nextObj = GameObject.Find(nextElem.name);
		
		float	diff = AdjustTab(nextObj);
		transform.Translate(diff,0,0,Space.Self);

		_pageManager.SendMessage("handleSelection",nextElem);
	}	
	public void	moveBackward()
	{
		_currentCount--;
		// With _hCount 4, moving back from 1 wraps to 4.
		if(_currentCount < 1)
		{
			_currentCount = _hCount;
		}

		Element	nextElem = GameInfo.GetElement(_elem.type,_currentCount,_elem.page,_elem.subPart);
		GameObject	nextObj = GameObject.Find(nextElem.name);

		float	diff = AdjustTab(nextObj);
		transform.Translate(diff,0,0,Space.Self);
		
		_pageManager.SendMessage("handleSelection",nextElem);
	}
	float	AdjustTab( GameObject currentDownObj)
	{
		float		increment = 0f;
		Vector3		ruler = adjusterObj.transform.position;
		
		// The value is +1 when the camera faces world +Z and -1 otherwise, which flips the slide
		// direction.
		int			rDirection = ( ( Vector3.Dot(Camera.main.transform.forward,Vector3.forward) > 0)	? 1 : -1);
		float		diffValue = 0f;
		Vector3		diff = ruler - currentDownObj.transform.position;
		
		// Uses the full 3D distance, signed by which side of the ruler the child lies on in x.
		// With the ruler at x=2, the child at x=0.5 on the same y and z, and the camera facing +Z,
		// the result is 1.5. Facing away, it is -1.5.
		diffValue = (diff.x > 0) ? (diff.magnitude * rDirection) : (-diff.magnitude * rDirection);
		
		// Every branch returns diffValue unchanged.
		if(diffValue < 0)
		{
			increment = diffValue;
		}
		else if(diffValue > 0)
		{
			increment = diffValue;
		}
		else if(diffValue == 0)
		{
			increment = 0f;
		}
		return increment;
	}
}
