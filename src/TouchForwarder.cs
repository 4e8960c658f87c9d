using UnityEngine;

/// <summary>
/// Hands on the touches InputManager sends to a layout object: a button or pop-up reports its
/// click to its page's manager, a scroll tab relays the drag to its strip, which reports the
/// selection itself once it snaps.
/// </summary>
public class TouchForwarder : MonoBehaviour {

	private Element _elem;
	private GameObject _pageManager;
	private GameObject _strip;

	void Start () {
		_elem = GameInfo.GetElement(gameObject.name);

		// A tab's strip is the order 0 element of its type, page and subPart.
		if(_elem.type == "hScroll" || _elem.type == "vScroll")
			_strip = GameObject.Find(GameInfo.GetElement(_elem.type, 0, _elem.page, _elem.subPart).name);
		else
			_pageManager = GameObject.Find(GameInfo.GetElement("manager", 0, _elem.page, string.Empty).name);
	}

	// Inputs ===================
	void touchedDown()
	{
		if(_strip != null)
			_strip.SendMessage("handleTouchedDown", gameObject);
	}

	void touchedMove(InputData inputD)
	{
		if(_strip != null)
			_strip.SendMessage("moving", inputD);
	}

	void touchedUp()
	{
		if(_strip != null)
			_strip.SendMessage("handleTouchedUp");
	}

	void clicked()
	{
		if(_pageManager == null)
			return;

		// One selected element per type, page and subPart: the previous one of the same kind goes.
		int counter = 0;
		foreach(Element em in GameInfo.selectedElements)
		{
			if(em.type == _elem.type && em.page == _elem.page && em.subPart == _elem.subPart)
			{
				GameInfo.selectedElements.RemoveAt(counter);
				break;
			}
			counter++;
		}
		GameInfo.selectedElements.Add(_elem);
		_pageManager.SendMessage("handleSelection", _elem);
	}
	// end Inputs ===============
}
