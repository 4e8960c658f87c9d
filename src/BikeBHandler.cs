using UnityEngine;

/// <summary>
/// This class handles the bike selection. Currently the passed in element is static.
/// </summary>
public class BikeBHandler : MonoBehaviour {
    /// <summary>
    /// The bike element.
    /// </summary>
    private Element _bikeElement;

    /// <summary>
    /// The page manager.
    /// </summary>
    private GameObject _pageManager;

    /// <summary>
    /// The light.
    /// </summary>
    private GameObject _light;

    /// <summary>
    /// The touch bool for the light.
    /// </summary>
    private bool _touch;
	// Use this for initialization
	private void Start () {
        _bikeElement = GameInfo.GetElement("BikesButton");

        _light = gameObject.transform.FindChild("bikeLight").gameObject;
        _light.SetActiveRecursively(false);

        // The manager object is looked up by the name of the "manager" element that shares this
        // bike element's page, so a page without one leaves this lookup failing.
        _pageManager = GameObject.Find(GameInfo.GetElement("manager",0,_bikeElement.page, string.Empty).name);        
    }
	
	// Update is called once per frame
	private void Update () {
	}

    // Inputs ===================
    private void touchedDown()
    {
        _light.SetActiveRecursively(true);
        _touch = true;
    }

    private void touchedUp()
    {
        _light.SetActiveRecursively(false);
        _touch = false;
    }

    private void touchedMove(InputData inputD)
    {
    }

    private void clicked()
    {
        _light.SetActiveRecursively(false);
        int counter = 0;
        if (GameInfo.selectedElements.Count > 0)
        {
            foreach (Element em in GameInfo.selectedElements)
            {
                // Only one entry per type, page and subPart is kept, so the previous selection of
                // the same kind is removed before the new one is added.
                if (em.type == _bikeElement.type && em.page == _bikeElement.page && em.subPart == _bikeElement.subPart)
                {
                    // Removing inside the foreach is only allowed because the loop breaks straight
                    // after; continuing would invalidate the enumerator.
                    GameInfo.selectedElements.RemoveAt(counter);
                    break;
                }
                counter++;
            }
        }

        // if the bike is a button we want to add this to our selected elements list
        if (_bikeElement.type == "button")
        {
            GameInfo.selectedElements.Add(_bikeElement);
            _pageManager.SendMessage("handleSelection", _bikeElement);
        }
    }
    // end Inputs ===============

    private void lightUp()
    {
        _light.SetActiveRecursively(true);

        if (!_touch)
        {
            // The light stays on for half a second unless a touch is held, in which case touchedUp
            // turns it off instead.
            Invoke("lightDown", .5f);
        }
    }

    private void lightDown()
    {
        _light.SetActiveRecursively(false);
    }
}
