using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Career page: the looping strip picks a stage (tab order 1 to 10), the race buttons
/// (grouped "1" to "10") start that race of the stage, unless it is past the active stage and
/// race, the first one not yet won.
/// </summary>
public class CareerManager : MonoBehaviour {

	// The clones the looping strip adds to the page.
	public static List<Element> _careerList = new List<Element>();

	Element _elem;
	Element _selectedStage;
	GameObject _hMeasure;
	string _parentType = "hScroll";

	void Start () {
		_elem = GameInfo.GetElement(gameObject.name);
		_hMeasure = GameObject.Find(GameInfo.GetElement("hMeasure", 0, 0, _elem.page, string.Empty).name);

		// The first stage is selected until the strip reports another.
		_selectedStage = GameInfo.GetElement(_parentType, 1, _elem.page, _elem.subPart);
		GameInfo.selectedElements.Add(_selectedStage);
	}

	void Reset () {
		// Stale overlaps from a previous visit are dropped before the page is shown again.
		ScrollAdjuster scMove = _hMeasure.GetComponent(typeof(ScrollAdjuster)) as ScrollAdjuster;
		if(scMove._objectToMesure.Count >= 1)
			scMove._objectToMesure.Clear();
	}

	void Destroy () {
	}

	void handleSelection(Element currEL) {
		if(currEL.type == _parentType)
			handleParent(currEL);
		else if(currEL.type == "button")
			handleButton(currEL);
	}

	void handleParent(Element currEL) {
		// One stage stays selected: the old one is removed before the new one is added.
		int i = 0;
		foreach(Element temp in GameInfo.selectedElements)
		{
			if(temp.type == currEL.type && temp.page == currEL.page && temp.subPart == currEL.subPart)
			{
				GameInfo.selectedElements.RemoveAt(i);
				break;
			}
			i++;
		}
		GameInfo.selectedElements.Add(currEL);
		_selectedStage = currEL;
	}

	void handleButton(Element currEL) {
		int stage = _selectedStage.order;
		int race = int.Parse(currEL.grouped);
		int activeStage = PlayerPrefs.GetInt("activeStage");
		int activeRace = PlayerPrefs.GetInt("activeRace");

		if(stage > activeStage || (stage == activeStage && race > activeRace))
		{
			GameManager.showPopUp("Win the races before this one to unlock it!", string.Empty, string.Empty, "OK");
			return;
		}

		// GameManager compares currentStage and currentRace with the active ones after a win;
		// stageNum and raceNum name the race in Xml/career.
		PlayerPrefs.SetString("raceMode", "career");
		PlayerPrefs.SetInt("currentStage", stage);
		PlayerPrefs.SetInt("currentRace", race);
		PlayerPrefs.SetString("stageNum", "stage" + stage);
		PlayerPrefs.SetString("raceNum", "race" + race);
		PlayerPrefs.SetString("goTo", "GAMEPLAY");
		PlayerPrefs.Save();
		Application.LoadLevel("loading");
	}
}
