/*
 * Sizes three bar transforms along x to compare a current stat with the value it will become,
 * after dividing both by the maximum. A rise shows statCurrent at the current value, with
 * statWillBe reaching the new one. A fall shows statWillBeD at the current value, with statCurrent
 * shrunk to the new one. Equal values leave only statCurrent.
 */
using UnityEngine;

//--BarStats script
public class BarStats : MonoBehaviour {
	
	public Transform statCurrent;
	public Transform statWillBe;
	public Transform statWillBeD;
	public float currentStat;
	public float willBeStat;
	public float maxStat;
	
	// Use this for initialization
	void Start () {
		// Start overwrites the public fields with these ratios; a maxStat of 0 leaves the raw
		// values as the scale.
		if(maxStat!=0){
			currentStat = currentStat/maxStat;
			willBeStat = willBeStat/maxStat;
		}
		//if current equal less then WILLBE
		if(currentStat < willBeStat){
			statWillBeD.localScale = new Vector3(0, statWillBeD.localScale.y, statWillBeD.localScale.z);
			statCurrent.localScale = new Vector3(currentStat, statCurrent.localScale.y, statCurrent.localScale.z);
			statWillBe.localScale = new Vector3(willBeStat, statWillBe.localScale.y, statWillBe.localScale.z);
		}
		//if current is more then WILLBE
		else if(currentStat > willBeStat){
			statWillBeD.localScale = new Vector3(currentStat, statWillBeD.localScale.y, statWillBeD.localScale.z);
			statCurrent.localScale = new Vector3(willBeStat, statCurrent.localScale.y, statCurrent.localScale.z);
			statWillBe.localScale = new Vector3(0, statWillBe.localScale.y, statWillBe.localScale.z);
		}
		else{
			statWillBeD.localScale = new Vector3(0, 1f, 1f);
			statCurrent.localScale = new Vector3(currentStat, statCurrent.localScale.y, statCurrent.localScale.z);
			statWillBe.localScale = new Vector3(0, 1f, 1f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Repeats Start's sizing for new values without touching the public fields.
	/// </summary>
	public void resetBar(float curr, float willBe, float max){
		if(max!=0){
			curr = curr/max;
			willBe = willBe/max;
		}
		//if current equal less then WILLBE
		if(curr < willBe){
			statWillBeD.localScale = new Vector3(0, statWillBeD.localScale.y, statWillBeD.localScale.z);
			statCurrent.localScale = new Vector3(curr, statCurrent.localScale.y, statCurrent.localScale.z);
			statWillBe.localScale = new Vector3(willBe, statWillBe.localScale.y, statWillBe.localScale.z);
		}
		//if current is more then WILLBE
		else if(curr > willBe){
			statWillBeD.localScale = new Vector3(curr, statWillBeD.localScale.y, statWillBeD.localScale.z);
			statCurrent.localScale = new Vector3(willBe, statCurrent.localScale.y, statCurrent.localScale.z);
			statWillBe.localScale = new Vector3(0, statWillBe.localScale.y, statWillBe.localScale.z);
		}
		else{
			statWillBeD.localScale = new Vector3(0, 1, 1);
			statCurrent.localScale = new Vector3(curr, statCurrent.localScale.y, statCurrent.localScale.z);
			statWillBe.localScale = new Vector3(0, 1f, 1f);
		}
	}
}
