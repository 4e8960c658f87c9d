using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Bike custom manager.
/// </summary>
public class BikeCustomManager : MonoBehaviour {

    /// <summary>
    /// The element associated with this manager.
    /// </summary>
    private Element _elem;
    
    /// <summary>
    /// Keeps track of the type selected.
    /// </summary>
    private Element _selectedParentTab;

    /// <summary>
    /// The selected child tab.
    /// </summary>
    private Element _selectedChildTab;

    /// <summary>
    /// Keeps track of the selection.
    /// </summary>
    private Element _selectedChild;

    // misc elements
    private GameObject _hMeasure; // horizontal measure object

    /// <summary>
    /// The v measure. The vertical measure object
    /// </summary>
    private GameObject _vMeasure; 
    
    /// <summary>
    /// The garage.
    /// </summary>
    private GameObject _garage;

    /// <summary>
    /// The rotation of our camera
    /// </summary>
    private GameObject _cameraRotation;

    /// <summary>
    /// The bike being displayed.
    /// </summary>
    private GameObject _currentBike;

    /// <summary>
    /// The amount of money the player has.
    /// </summary>
    private GameObject _playerMoney;

    /// <summary>
    /// The color scheme translator.
    /// </summary>
    public Dictionary<string, Color> colorScheme;

    /// <summary>
    /// We use parentType to keep track of the parent type.
    /// We use ChildType to keep track of the child type.
    /// </summary>
    private string parentType = "hScroll";
    private string childType = "vScroll";

    // the name of the bike to display
    private string _johnsBike = "bike1B";

	// Use this for initialization
	private void Start () {
        _elem = GameInfo.GetElement(gameObject.name);
        _playerMoney = GameObject.Find("playerMoneyBCustom");

        // The colour table must exist before anything calls grabColor, which looks colours up in
        // it.
        colorScheme = new Dictionary<string, Color>();
        setColorValue();

        // grab our scroll measurement objects
        foreach(Element el in GameInfo.elementList)
        {
            if(el.page == _elem.page)
            {
                if (el.type == "hMeasure")
                    _hMeasure = GameObject.Find(el.name);

                else if (el.type == "vMeasure")
                    _vMeasure = GameObject.Find(el.name);
            }
        }

        // resetting on creation
        int counter = 0;
        foreach (Element em in GameInfo.selectedElements)
        {
            if (em.type == parentType && em.page == _elem.page && em.subPart == _elem.subPart)
            {
                // The loop breaks right after RemoveAt, because continuing the foreach over a
                // modified list would throw.
                GameInfo.selectedElements.RemoveAt(counter);
                break;
            }
            counter++;
        }

        // we select our first parent tab (hScroll) by default
        _selectedParentTab = GameInfo.GetElement(parentType, 1, _elem.page, _elem.subPart);
        GameInfo.selectedElements.Add(_selectedParentTab);

        // we select our first child vScroll
        foreach (Element em in GameInfo.elementList)
        {
            // Order 0 is skipped, so only real parent tabs each get their order 2 vScroll selected
            // by default.
            if (em.type == parentType && em.order != 0 && em.page == _elem.page && em.subPart == _elem.subPart)
            {
                Element vScroll = GameInfo.GetElement(childType, 2, _elem.page, em.grouped);
                GameInfo.selectedElements.Add(vScroll);
            }
        }
    }
    
    // Update is called once per frame
	private void Update () {
        
	}

    private void FixedUpdate()
    {
        // coin counter
        string coins = PlayerPrefs.GetString("playerMoney");
        // The coin text is refreshed from saved prefs every physics step, so a change saved
        // elsewhere shows without notification.
        TextMesh coinTex = (TextMesh)_playerMoney.transform.FindChild("money").GetComponent(typeof(TextMesh));
        coinTex.text = coins;
    }

    // Global Methods =====================
    /// <summary>
    /// Reset this instance.
    /// </summary>
    private void Reset()
    { 
        ScrollAdjuster hScroll = (ScrollAdjuster)_hMeasure.GetComponent(typeof(ScrollAdjuster));
        if (hScroll._objectToMesure.Count >= 1)
        {
            hScroll._objectToMesure.Clear();
        }

        ScrollAdjuster vScroll = (ScrollAdjuster)_vMeasure.GetComponent(typeof(ScrollAdjuster));
        if (vScroll._objectToMesure.Count >= 1)
        {
            vScroll._objectToMesure.Clear();
        }

        // make sure we have the first index selected
        _selectedChildTab = GameInfo.GetElement(childType, 0, _elem.page, _selectedParentTab.grouped);
        // Only the order 0 child list of the selected parent is activated here and tracked in
        // currentActiveObj.
        GameObject bGameObject = GameInfo.objectList[GameInfo.GetObjectListNum(_selectedChildTab)];
        bGameObject.SetActiveRecursively(true);
        GameInfo.currentActiveObj.Add(bGameObject);        

        // reset our current item
        foreach (Element ems in GameInfo.selectedElements)
        {
            if (ems.type == _selectedChildTab.type && ems.page == _selectedChildTab.page && ems.subPart == _selectedChildTab.subPart)
            {
                _selectedChild = ems;
                break;
            }
        }

        // Garage, bike and camera are created on every Reset and released in Destroy, so each
        // Reset should be paired with a Destroy.
        _garage = (GameObject)Instantiate(Resources.Load("UI/Prefab/Garage"), new Vector3(0.0f, -0.120f, 0.0f), 
            Quaternion.Euler(new Vector3(0, 0, 0)));

        _currentBike = (GameObject)Instantiate(Resources.Load("UI/Prefab/Bikes/" + _johnsBike), new Vector3(0.0f, -1.34f, 4.8f), 
            Quaternion.Euler(new Vector3(0, 90, 0)));

        _cameraRotation = (GameObject)Instantiate(Resources.Load("UI/Prefab/RotCamera"), new Vector3(0, 0, 0), 
            Quaternion.Euler(new Vector3(0, 0, 0)));

        // The rotating camera orbits the bike it is given here, so it must be created after the
        // bike.
        _cameraRotation.SendMessage("setTarget", _currentBike.transform);

        // Only colour selections repaint the body; other subParts leave the material as loaded.
        if (_selectedChild.subPart == "color")
        {
            _currentBike.transform.FindChild("body").gameObject.renderer.material.SetColor("_BikeColor",
                grabColor(_selectedChild.grouped));
        }
    }

    private void Destroy()
    {
        Destroy(_garage);
        _garage = null;

        Destroy(_cameraRotation);
        _cameraRotation = null;

        Destroy(_currentBike);
        _currentBike = null;
    }
    // end Global Methods =================


    // == Handlers ================
    /// <summary>
    /// Handles the button selection.
    /// </summary>
    /// <param name="currEL">Current EL.</param>
    private void handleSelection(Element currEL)
    {
        if (currEL.type == parentType)
        {
            handleParent(currEL);
        }
        else if (currEL.type == childType)
        {
            handleChild(currEL);
        }
    }

    private void handleParent(Element currEL)
    {
        // reset our measure object
        ScrollAdjuster vScroll = (ScrollAdjuster)_vMeasure.GetComponent(typeof(ScrollAdjuster));
        if (vScroll._objectToMesure.Count >= 1)
        {
            vScroll._objectToMesure.Clear();
        }

        // replace our selected element tab
        int counter = 0;
        foreach (Element em in GameInfo.selectedElements)
        {
            if (em.type == currEL.type && em.page == currEL.page && em.subPart == currEL.subPart)
            {
                GameInfo.selectedElements.RemoveAt(counter);
                break;
            }
            counter++;
        }
        GameInfo.selectedElements.Add(currEL);

        _selectedParentTab = currEL;

        // change our current child list
        int objNum = GameInfo.GetObjectListNum(_selectedChildTab);
        GameObject bGameObject = GameInfo.objectList[objNum];
        // The previous child list is hidden before the new parent's list is shown, so only one
        // list is visible at a time.
        bGameObject.SetActiveRecursively(false);

        _selectedChildTab = GameInfo.GetElement(childType, 0, _elem.page, _selectedParentTab.grouped);
        GameObject gGameObject = GameInfo.objectList[GameInfo.GetObjectListNum(_selectedChildTab)];
        gGameObject.SetActiveRecursively(true);
        GameInfo.currentActiveObj.Add(gGameObject);

        foreach (Element em in GameInfo.selectedElements)
        {
            if (em.type == _selectedChildTab.type && em.page == _selectedChildTab.page && em.subPart == _selectedChildTab.subPart)
            {
                _selectedChild = em;
                break;
            }
        }
    }

    private void handleChild(Element currEL)
    {
        // replace our child element
        int counter = 0;
        foreach (Element em in GameInfo.selectedElements)
        {
            if (em.type == currEL.type && em.page == currEL.page && em.subPart == currEL.subPart)
            {
                GameInfo.selectedElements.RemoveAt(counter);
                break;
            }
            counter++;
        }

        // adding is current child selection
        GameInfo.selectedElements.Add(currEL);

        _selectedChild = currEL;

        // current options
        if (currEL.subPart == "color")
        {
            // The bike body's "_BikeColor" shader property is set; an unknown colour name gives
            // white.
            _currentBike.transform.FindChild("body").gameObject.renderer.material.SetColor("_BikeColor",
                grabColor(currEL.grouped));
        }
    }
    // == end Handlers ================

    // Color methods
    /// <summary>
    /// Sets the color value.
    /// </summary>
    private void setColorValue()
    {
        // Adding a key twice throws, so this must run once per dictionary.
        colorScheme.Add("blue", Color.blue);
        colorScheme.Add("green", Color.green);
        colorScheme.Add("red", Color.red);
    }

    private Color grabColor(string colName)
    {
        // White is returned when no key matches, for example an empty or unknown name.
        Color grabbedColor = Color.white;
        foreach(KeyValuePair<string, Color> colK in colorScheme)
        {
            if (colK.Key == colName)
                grabbedColor = colK.Value;
        }

        return grabbedColor;
    }
}
