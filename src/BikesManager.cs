using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Bikes manager.
/// </summary>
public class BikesManager : MonoBehaviour {

    /// <summary>
    /// The el.
    /// </summary>
    private Element _elem;

    /// <summary>
    /// The garage.
    /// </summary>
    private GameObject _garage;
    
    /// <summary>
    /// The garage center.
    /// </summary>
    private GameObject _garageCenter;

    /// <summary>
    /// The current bike.
    /// </summary>
    private GameObject _currentBike;

    /// <summary>
    /// The selected parent tab.
    /// </summary>
    private Element _selectedParentTab;
    
    /// <summary>
    /// The selected child tab.
    /// </summary>
    private Element _selectedChildTab;

    /// <summary>
    /// The selected parent image.
    /// </summary>
    private Element _selectedParentImage;

    // misc elements
    /// <summary>
    /// The h measure.
    /// </summary>
    private GameObject _hMeasure; // horizontal measure object

    /// <summary>
    /// The v measure.
    /// </summary>
    private GameObject _vMeasure;

    /// <summary>
    /// The amount of money the player has.
    /// </summary>
    private GameObject _playerMoney;

    /// <summary>
    /// The lit garage.
    /// </summary>
    public Texture litGarage;

    /// <summary>
    /// The unlit garage.
    /// </summary>
    public Texture unlitGarage;

    // the bike stats
    private GameObject _powerBar;
    private GameObject _weightBar;
    private GameObject _gripBar;

    // utilities
    private bool _changeInCoins;
    private float _oldCoinAmount;

    // pop up reply
    private Element _currentButton;

    // buttons
    private GameObject _buyBut;
    private GameObject _sellBut;
    private GameObject _selectBut;
    private int _currBikePrice;

    // lit garage
    private GameObject _garageTex;
    private GameObject _garagePipesTex;
    private GameObject _garageColumnTex;

    /// <summary>
    /// The selected bike equip. This matches the position to the equip.
    /// </summary>
    public static Dictionary<string, int> selectedBikeEquip;

    /// <summary>
    /// We use parentType to keep track of the parent type.
    /// We use ChildType to keep track of the child type.
    /// </summary>
    private string parentType = "hScroll";
    private string childType = "vScroll";

	// Use this for initialization
	private void Start ()
    {
        _elem = GameInfo.GetElement(gameObject.name);
        _playerMoney = GameObject.Find("playerMoneyBikes");
        // This static dictionary is recreated on every Start, discarding equipment read by an
        // earlier instance.
        selectedBikeEquip = new Dictionary<string, int>();

        // grab our measurement objects
        foreach (Element el in GameInfo.elementList)
        {
            // Only the horizontal measure of the "bikes" page is used; _vMeasure is never set
            // here.
            if (el.page == "bikes" && el.type == "hMeasure")
            {
                _hMeasure = GameObject.Find(el.name);
            }
        }

        // resetting on creation
        int counter = 0;
        foreach (Element em in GameInfo.selectedElements)
        {
            if (em.type == parentType && em.page == _elem.page && em.subPart == _elem.subPart)
            {
                GameInfo.selectedElements.RemoveAt(counter);
                break;
            }
            counter++;
        }

        // we select our first parent tab (hScroll) by default
        _selectedParentTab = GameInfo.GetElement(parentType, 1, _elem.page, _elem.subPart);
        GameInfo.selectedElements.Add(_selectedParentTab);

        // attempt to grab our bar templates
        _powerBar = GameObject.Find("powerBarBike");
        _weightBar = GameObject.Find("weightBarBike");
        _gripBar = GameObject.Find("gripBarBike");

        // buttons
        _buyBut = GameObject.Find("bButtonBike");
        _sellBut = GameObject.Find("sButtonBike");
        _selectBut = GameObject.Find("eButtonBike");
    }
	
	// Update is called once per frame
	private void Update () {
        // A popup answer is handled once: the flag is cleared and the stored button dropped
        // whether the player said yes or no.
        if (GameManager.popReply == true)
        {
            if (GameManager.popResult == true)
            {
                handleButton(_currentButton);
            }
            GameManager.popReply = false;
            _currentButton = null;
        }

        // if our coin count has changed
	    if(_changeInCoins == true)
        {
            // The shown amount eases toward the saved total; at 60 fps the step is 9/60 = 0.15 of
            // the gap, so 100 coins closes to within 3 in about 22 frames.
            float _coinAmount = float.Parse(PlayerPrefs.GetString("playerMoney"));
            _oldCoinAmount = Mathf.Lerp(_oldCoinAmount, _coinAmount,
                Time.deltaTime * 9f);

            TextMesh coinTex = (TextMesh)_playerMoney.transform.FindChild("money").GetComponent(typeof(TextMesh));
            coinTex.text = (int)_oldCoinAmount + string.Empty;

            // Animation stops when the gap falls under 3 coins in either direction, after which
            // FixedUpdate writes the exact value.
            if (_coinAmount >= _oldCoinAmount)
            {
                if (_coinAmount - _oldCoinAmount < 3)
                {
                    _changeInCoins = false;
                }
            }
            else if (_oldCoinAmount - _coinAmount < 3)
            {
                _changeInCoins = false;
            }
        }
	}

    private void FixedUpdate()
    {
        // coin counter
        if (_changeInCoins == false)
        {
            string coins = PlayerPrefs.GetString("playerMoney");
            TextMesh coinTex = (TextMesh)_playerMoney.transform.FindChild("money").GetComponent(typeof(TextMesh));
            coinTex.text = coins;
        }
    }

    // Global Methods =====================
    /// <summary>
    /// Reset this instance.
    /// </summary>
    private void Reset()
    {
        Camera.main.transform.position = new Vector3(0, 0, 0);
        Camera.main.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

        // lets reset our measure object
        ScrollAdjuster hScroll = (ScrollAdjuster)_hMeasure.GetComponent(typeof(ScrollAdjuster));
        if (hScroll._objectToMesure.Count  >= 1)
        {
            hScroll._objectToMesure.Clear();
        }
        
        _garage = (GameObject)Instantiate(Resources.Load("UI/Prefab/Garage"), new Vector3(-0.296f, -0.759f,
            4.502f), Quaternion.Euler(new Vector3(0, 352, 0)));

        _garageCenter = (GameObject)Instantiate(Resources.Load("UI/Prefab/GarageDisc"), new Vector3(-0.296f, -0.749f, 
            4.502f), Quaternion.Euler(new Vector3(0, 0, 0)));
        // The disc is parented to the garage so both are removed when the garage is destroyed.
        _garageCenter.transform.parent = _garage.transform;

        // grab the garage textures
        _garageTex = GameObject.Find("Garage_Main");
        _garagePipesTex = GameObject.Find("Pipes");
        _garageColumnTex = GameObject.Find("Columns");

        // lets add our information based on what the parent says
        // make sure we have the first index selected
        _selectedParentImage = GameInfo.GetElement("image", 0, _elem.page, _selectedParentTab.grouped);
        GameObject imGameObject = GameInfo.objectList[GameInfo.GetObjectListNum(_selectedParentImage)];
        imGameObject.SetActiveRecursively(true);
        GameInfo.currentActiveObj.Add(imGameObject);

        // lets populate our bike to test
        // The prefab name comes from the parent tab's grouped value, while stats and buttons use
        // the tab's name.
        _currentBike = (GameObject)Instantiate(Resources.Load("Bikes/" + _selectedParentTab.grouped), new Vector3(-0.296f, -0.746f,
            4.502f), Quaternion.Euler(new Vector3(0, 0, 0)));
        _currentBike.transform.parent = _garageCenter.transform;

        // Our button checker
        checkForButtons(_selectedParentTab.name);

        // display our bike's information
        checkBikeParameter(_selectedParentTab.name);
    }

    private void Destroy()
    {
        _garageTex = null;
        _garagePipesTex = null;
        _garageColumnTex = null;

        Destroy(_garage);
        _garage = null;

        Destroy(_garageCenter);
        _garageCenter = null;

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
        else if (currEL.type == "button")
        {
            handlePopUp(currEL);
        }
    }

    /// <summary>
    /// Handles the parent tab selection.
    /// </summary>
    /// <param name="currEL">Current EL.</param>
    private void handleParent(Element currEL)
    {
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

        // in this case we will need to destory our bike
        Destroy(_currentBike);
        _currentBike = null;
        
        // change our current child list
        int objNum = GameInfo.GetObjectListNum(_selectedParentImage);
        GameObject bGameObject = GameInfo.objectList[objNum];
        bGameObject.SetActiveRecursively(false);
        
        _selectedParentImage = GameInfo.GetElement("image", 0, _elem.page, _selectedParentTab.grouped);
        GameObject gGameObject = GameInfo.objectList[GameInfo.GetObjectListNum(_selectedParentImage)];
        gGameObject.SetActiveRecursively(true);
        GameInfo.currentActiveObj.Add(gGameObject);

        // lets populate our bike to test
        _currentBike = (GameObject)Instantiate(Resources.Load("Bikes/" + _selectedParentTab.grouped), new Vector3(-0.296f, -0.746f,
            4.502f), _garageCenter.transform.localRotation);
        _currentBike.transform.parent = _garageCenter.transform;

        // display our bike's information
        checkBikeParameter(_selectedParentTab.name);
        // Our button checker
        checkForButtons(_selectedParentTab.name);
    }

    /// <summary>
    /// Handles the button.
    /// </summary>
    /// <param name="currEl">Current el.</param>
    private void handleButton(Element currEl)
    {
        string name = _selectedParentTab.name;
        // Names of instantiated objects carry "(Clone)" suffixes, which are stripped so the name
        // matches the saved prefs keys.
        while (name.Contains("(Clone)"))  { name = name.Replace("(Clone)", string.Empty);}

        if (currEl.grouped == "buy")
        {
            // lets grab our amount of money to see how much we can spend
            int money = int.Parse(PlayerPrefs.GetString("playerMoney"));
            
            // let set up to count our coins
            _changeInCoins = true;
            _oldCoinAmount = money;

            // Coins are not rechecked here; handlePopUp only opened this dialog when coins covered
            // _currBikePrice, and that price must still be current.
            money = money - _currBikePrice;
            PlayerPrefs.SetString("playerMoney", string.Empty + money);

            int _bikeLvl = GameInfo.getBikeLevel(name);
            // A bike counts as owned when its "Upg" key is non-empty; each part starts at level 0,
            // giving entries as name#level#value.
            PlayerPrefs.SetString(name + "Upg", "engine#0#1,turbo#0#1,trans#0#1,ecu#0#1,nitro#0#1,wheels#0#1,frame#0#1");
            PlayerPrefs.SetString(name + "Stats", "tLevel#"+_bikeLvl+",tSpeed#0,fHalf#0,fQuad#0,fOct#0,tDist#0,tVict#0");

            // add to the overview stats
            GameInfo.overviewStats["tBikes"]++;
            GameInfo.writeOverviewStats();
            PlayerPrefs.SetString("currBike", name);

            // testing achievement for buying 5 bikes
            int bikePurchase = PlayerPrefs.GetInt("bikePurchase");
            bikePurchase++;
            PlayerPrefs.SetInt("bikePurchase", bikePurchase);
            PlayerPrefs.Save();
            // Achievements are checked at exactly 5 purchases and then on every purchase past 10.
            if (bikePurchase == 5 || bikePurchase > 10)
            {
                AchievementStatus.checkForAchievement();
            }
            
            GameInfo.currBike = PlayerPrefs.GetString("currBike");
            GameInfo.readAvailUpgrade(GameInfo.currBike);
            GameInfo.readBikeUpgradedData(GameInfo.currBike);
            readSeletedBikeData(name); // read our selected bike
            writeSeletedBikeData(name);
            checkForButtons(name);
        }
        else if (currEl.grouped == "sell")
        {
            string nextBike = string.Empty;
            // Searches bike1 to bike11 for another owned bike; selling is refused when none
            // exists, so the player always keeps one.
            for (int i = 1; i <= 11; i++)
            {
                if ("bike" + i != name)
                {
                    string str = PlayerPrefs.GetString("bike" + i + "Upg");
                    if (str != string.Empty)
                    {
                        nextBike = "bike" + i;
                        break;
                    }
                }
            }

            // if we found a new bike we want to load it into our currBike
            if (nextBike != string.Empty)
            {
                // Clearing both keys marks the bike as unowned, which checkForButtons and
                // checkBikeParameter rely on.
                PlayerPrefs.SetString(name + "Upg", string.Empty);
                PlayerPrefs.SetString(name + "Stats", string.Empty);

                int money = int.Parse(PlayerPrefs.GetString("playerMoney"));
           
                // let set up to count our coins
                _changeInCoins = true;
                _oldCoinAmount = money;

                money = money + _currBikePrice;

                // remove from the overview stats
                GameInfo.overviewStats["tBikes"]--;
                GameInfo.writeOverviewStats();
                
                PlayerPrefs.SetString("playerMoney", string.Empty + money);
                // When the sold bike is the current one, the first other owned bike found becomes
                // current, since the sold bike cannot stay selected.
                if (PlayerPrefs.GetString("currBike") == name)
                {
                    PlayerPrefs.SetString("currBike", nextBike);
                }
                PlayerPrefs.Save();
                GameInfo.currBike = PlayerPrefs.GetString("currBike");
                GameInfo.readAvailUpgrade(GameInfo.currBike);
                GameInfo.readBikeUpgradedData(GameInfo.currBike);

                getShowroomBikeStat(name); // we need to show stats for unbought bike
            }
            checkForButtons(name);
        }
        else if (currEl.grouped == "select")
        {
            PlayerPrefs.SetString("currBike", name);
            GameInfo.currBike = PlayerPrefs.GetString("currBike");

            GameInfo.readAvailUpgrade(GameInfo.currBike);
            GameInfo.readBikeUpgradedData(GameInfo.currBike);
            checkForButtons(name);
        }
        
        PlayerPrefs.Save();
    }

    private void handlePopUp(Element currEl)
    {
        string name = _selectedParentTab.name;
        while (name.Contains("(Clone)")) { name = name.Replace("(Clone)", string.Empty); }

        if (currEl.grouped == "buy")
        {
            int money = int.Parse(PlayerPrefs.GetString("playerMoney"));
            // The buy dialog opens only when saved coins cover the price; otherwise only an OK
            // notice shows and no button is stored.
            if (money >= _currBikePrice)
            {
                GameManager.popReply = false;
                GameManager.showPopUp("Are you sure! \nyou would like to purchase this bike?",
                    "YES", "NO", string.Empty);
                // The button is stored so Update can act on it once the popup reports a reply.
                _currentButton = currEl;
            }
            else
            {
                GameManager.showPopUp("YOU DO NOT HAVE ENOUGH cash!\n You can go to STORE to buy some! ",
                    string.Empty, string.Empty, "OK");
            }
        }
        else if (currEl.grouped == "sell")
        {
            // lets make sure we have 2 bikes
            string nextBike = string.Empty;
            for (int i = 1; i <= 11; i++)
            {
                if ("bike" + i != name)
                {
                    string str = PlayerPrefs.GetString("bike" + i + "Upg");
                    if (str != string.Empty)
                    {
                        nextBike = "bike" + i;
                        break;
                    }
                }
            }

            // if we found a new bike we want to load it into our currBike
            if (nextBike != string.Empty)
            {
                GameManager.popReply = false;
                GameManager.showPopUp("Are you sure! \nyou want to sell this bike?",
                    "YES", "NO", string.Empty);
                _currentButton = currEl; // populate for now. Dony invoke it here.
            }
            else
            {
                GameManager.showPopUp("YOU CANNOT SELL YOUR ONLY BIKE!", string.Empty, string.Empty, "OK");
            }
        }
        else if (currEl.grouped == "select")
        {
            GameManager.popReply = false;
            GameManager.showPopUp("ARE YOU SURE! \n YOU WANT TO RACE WITH THIS BIKE?",
                    "YES", "NO", string.Empty);
            _currentButton = currEl; // populate for now. Dony invoke it here.
        }
    }
    // == end Handlers ================

    // == Checkers ===============
    /// <summary>
    /// Checks the bike parameter.
    /// </summary>
    /// <param name="bikeName">Bike name.</param>
    private void checkBikeParameter(string bikeName)
    {
        while (bikeName.Contains("(Clone)")) { bikeName = bikeName.Replace("(Clone)", string.Empty); }

        // A non-empty "Upg" key means owned, so upgraded stats are shown; otherwise base showroom
        // stats.
        if (PlayerPrefs.GetString(bikeName + "Upg") != string.Empty)
        {
            readSeletedBikeData(bikeName); // read our selected bike
            writeSeletedBikeData(bikeName);
        }
        else
        {
            getShowroomBikeStat(bikeName); // we need to show stats for unbought bike
        }
    }

    /// <summary>
    /// Checks for buttons.
    /// </summary>
    /// <param name="bikeName">Bike name.</param>
    private void checkForButtons(string bikeName)
    {
        while (bikeName.Contains("(Clone)")) { bikeName = bikeName.Replace("(Clone)", string.Empty); }
        
        // current bike
        if (PlayerPrefs.GetString("currBike") == bikeName)
        {
            _buyBut.SetActiveRecursively(false);
            _sellBut.SetActiveRecursively(true);
            _selectBut.SetActiveRecursively(false);
            changeGarageTex(litGarage);
        }
        else
        {
            // bought bike
            if (PlayerPrefs.GetString(bikeName + "Upg") == string.Empty)
            {
                _buyBut.SetActiveRecursively(true);
                _sellBut.SetActiveRecursively(false);
                _selectBut.SetActiveRecursively(false);
                changeGarageTex(unlitGarage);
            }
            else
            {
                _buyBut.SetActiveRecursively(false);
                _sellBut.SetActiveRecursively(true);
                _selectBut.SetActiveRecursively(true);
                changeGarageTex(litGarage);
            }
        }
    }
    // == end Checkers ===============

    // == Bike Equip ================
    /// <summary>
    /// Reads the seleted bike data.
    /// </summary>
    /// <param name="bikeName">Bike name.</param>
    private void readSeletedBikeData(string bikeName)
    {
        // Cleared first because Add throws on a duplicate part name from an earlier read.
        selectedBikeEquip.Clear();
        string data = PlayerPrefs.GetString(bikeName + "Upg");

        string[] allItems = data.Split(',');
        foreach(string item in allItems)
        {
            string[] fields = item.Split('#');
            // Only the first two fields of each "part#level#value" entry are used; the level picks
            // the upgrade attribute below.
            selectedBikeEquip.Add(fields[0], int.Parse(fields[1]));
        }
    }

    /// <summary>
    /// Writes our seleted bike data.
    /// </summary>
    /// <param name="bike">Bike name.</param>
    private void writeSeletedBikeData(string bike)
    {
        int bikePrice = 0;

        // attempt to grab our max levels
        XmlDocument bDoc = new XmlDocument();
        TextAsset bTex = (TextAsset)Resources.Load("Xml/bikesUpgrade");
        bDoc.LoadXml(bTex.text);
        XmlNode bNode = bDoc.SelectSingleNode("Bikes/" + bike);

        // set up our basic information
        string info = bNode.Attributes.GetNamedItem("bStart").Value;
        string[] bStats = info.Split(',');
        // bStart holds base power, weight and grip; each upgrade level adds its first three values
        // and sixth value to the price.
        int pAm = int.Parse(bStats[0]);
        int wAm = int.Parse(bStats[1]);
        int gAm = int.Parse(bStats[2]);

        bikePrice = int.Parse(bNode.Attributes.GetNamedItem("bPrice").Value);

        // at this point we want to set our alter based on our selected bike
        // engine
        if (selectedBikeEquip["engine"] > 0)
        {
            // Engine level 2 reads attribute "e2"; with bStart "10,20,30" and e2 "5,-2,1,x,x,40",
            // power becomes 15, weight 18, grip 31 and price rises by 40.
            string engineU = bNode.Attributes.GetNamedItem("e" + selectedBikeEquip["engine"]).Value;
            string[] increases = engineU.Split(',');
            pAm += int.Parse(increases[0]);
            wAm += int.Parse(increases[1]);
            gAm += int.Parse(increases[2]);
            bikePrice += int.Parse(increases[5]);
        }

        // turbo
        if (selectedBikeEquip["turbo"] > 0)
        {
            string turboU = bNode.Attributes.GetNamedItem("t" + selectedBikeEquip["turbo"]).Value;
            string[] increases = turboU.Split(',');
            pAm += int.Parse(increases[0]);
            wAm += int.Parse(increases[1]);
            gAm += int.Parse(increases[2]);
            bikePrice += int.Parse(increases[5]);
        }

        // trans
        if (selectedBikeEquip["trans"] > 0)
        {
            string transU = bNode.Attributes.GetNamedItem("tr" + selectedBikeEquip["trans"]).Value;
            string[] increases = transU.Split(',');
            pAm += int.Parse(increases[0]);
            wAm += int.Parse(increases[1]);
            gAm += int.Parse(increases[2]);
            bikePrice += int.Parse(increases[5]);
        }

        // ecu
        if (selectedBikeEquip["ecu"] > 0)
        {
            string ecuU = bNode.Attributes.GetNamedItem("el" + selectedBikeEquip["ecu"]).Value;
            string[] increases = ecuU.Split(',');
            pAm += int.Parse(increases[0]);
            wAm += int.Parse(increases[1]);
            gAm += int.Parse(increases[2]);
            bikePrice += int.Parse(increases[5]);
        }

        // nitro
        if (selectedBikeEquip["nitro"] > 0)
        {
            string nitroU = bNode.Attributes.GetNamedItem("n" + selectedBikeEquip["nitro"]).Value;
            string[] increases = nitroU.Split(',');
            pAm += int.Parse(increases[0]);
            wAm += int.Parse(increases[1]);
            gAm += int.Parse(increases[2]);
            bikePrice += int.Parse(increases[5]);
        }

        // wheels
        if (selectedBikeEquip["wheels"] > 0)
        {
            string wheelsU = bNode.Attributes.GetNamedItem("w" + selectedBikeEquip["wheels"]).Value;
            string[] increases = wheelsU.Split(',');
            pAm += int.Parse(increases[0]);
            wAm += int.Parse(increases[1]);
            gAm += int.Parse(increases[2]);
            bikePrice += int.Parse(increases[5]);
        }

        // frame
        if (selectedBikeEquip["frame"] > 0)
        {
            string frameU = bNode.Attributes.GetNamedItem("f" + selectedBikeEquip["frame"]).Value;
            string[] increases = frameU.Split(',');
            pAm += int.Parse(increases[0]);
            wAm += int.Parse(increases[1]);
            gAm += int.Parse(increases[2]);
            bikePrice += int.Parse(increases[5]);
        }

        // An owned bike's price includes its upgrades and is shown on the sell button.
        _currBikePrice = bikePrice; // send to our sell button

        // display the price
        TextMesh costTex = (TextMesh)_sellBut.transform.FindChild("Price").GetComponent(typeof(TextMesh));
        costTex.text = "$" + _currBikePrice;

        // parsing the data
        info = bNode.Attributes.GetNamedItem("bMax").Value;
        string[] bMaxes = info.Split(',');
        int pMax = int.Parse(bMaxes[0]);
        int wMax = int.Parse(bMaxes[1]);
        int gMax = int.Parse(bMaxes[2]);

        // assign our store bar
        BarStats psd = (BarStats)_powerBar.GetComponent(typeof(BarStats));
        // Each bar is reset with the same value twice and the maximum from bMax.
        psd.resetBar(pAm, pAm, pMax);
        BarStats wsd = (BarStats)_weightBar.GetComponent(typeof(BarStats));
        wsd.resetBar(wAm, wAm, wMax);
        BarStats gsd = (BarStats)_gripBar.GetComponent(typeof(BarStats));
        gsd.resetBar(gAm, gAm, gMax);
    }
    // == end Bike Equip ================

    // == Bike Stat ====================
    /// <summary>
    /// Gets the showroom bike stat.
    /// </summary>
    /// <param name="bikeName">Bike name.</param>
    private void getShowroomBikeStat(string bikeName)
    {
        // attempt to grab our max levels
        XmlDocument bDoc = new XmlDocument();
        // Unowned bikes read base stats from Xml/Bikes, not the upgrade file used for owned bikes.
        TextAsset bTex = (TextAsset)Resources.Load("Xml/Bikes");
        bDoc.LoadXml(bTex.text);
        XmlNode bNode = bDoc.SelectSingleNode("Bikes/" + bikeName);

        // parsing the data
        string info = bNode.Attributes.GetNamedItem("bMax").Value;
        string[] bMaxes = info.Split(',');

        // power and weight
        float pAm = float.Parse(bNode.Attributes.GetNamedItem("p").Value);
        float wAm = float.Parse(bNode.Attributes.GetNamedItem("w").Value);
        float gAm = float.Parse(bNode.Attributes.GetNamedItem("grip").Value);

        float pMax = float.Parse(bMaxes[0]);
        float wMax = float.Parse(bMaxes[1]);
        float gMax = float.Parse(bMaxes[2]);

        // This price is what the buy flow checks against coins and subtracts.
        _currBikePrice = int.Parse(bNode.Attributes.GetNamedItem("bPrice").Value);

        // display the price
        TextMesh costTex = (TextMesh)_buyBut.transform.FindChild("Price").GetComponent(typeof(TextMesh));
        costTex.text = "$" + _currBikePrice;

        BarStats psd = (BarStats)_powerBar.GetComponent(typeof(BarStats));
        psd.resetBar(pAm, pAm, pMax);

        BarStats wsd = (BarStats)_weightBar.GetComponent(typeof(BarStats));
        wsd.resetBar(wAm, wAm, wMax);

        BarStats gsd = (BarStats)_gripBar.GetComponent(typeof(BarStats));
        gsd.resetBar(gAm, gAm, gMax);
    }

    /// <summary>
    /// Changes the garage tex.
    /// </summary>
    /// <param name="tex">Tex.</param>
    private void changeGarageTex(Texture tex)
    {
        _garageTex.renderer.material.mainTexture = tex;
        _garagePipesTex.renderer.material.mainTexture = tex;
        _garageColumnTex.renderer.material.mainTexture = tex;
    }
    // == end Bike Stat ====================
}
