using UnityEngine;

/// <summary>
/// Grades the revs of a launch or a gear shift against the green zone and changes the acceleration
/// by that grade's rate: perfect within half the zone length of it (the HUD's perfect light), good
/// up to one more zone length below, early further below, late above.
/// </summary>
public class Shift_Checker {

	public bool perfect_launch;
	public bool Good_launch;

	private float _rpmPeak;
	private float _earlyChangeRate;
	private float _goodChangeRate;
	private float _perfectChangeRate;
	private float _lateChangeRate;

	private bool _perfect;
	private int _perfectRow;

	public Shift_Checker(float rpmPeak)
	{
		_rpmPeak = rpmPeak;
	}

	public void change_rates(float earlyChangeRate, float goodChangeRate, float perfectChangeRate, float lateChangeRate)
	{
		_earlyChangeRate = earlyChangeRate;
		_goodChangeRate = goodChangeRate;
		_perfectChangeRate = perfectChangeRate;
		_lateChangeRate = lateChangeRate;
	}

	public float Checker(float rpm, float greenZone, float acceleration, float greenZoneLength)
	{
		float rate;
		_perfect = false;

		if(rpm >= greenZone + greenZoneLength/2)
			rate = _lateChangeRate;
		else if(rpm >= greenZone - greenZoneLength/2)
		{
			rate = _perfectChangeRate;
			_perfect = true;
		}
		else if(rpm >= greenZone - greenZoneLength*1.5f)
			rate = _goodChangeRate;
		else
			rate = _earlyChangeRate;

		// The launch is graded against the peak revs.
		if(_perfect && greenZone == _rpmPeak)
			perfect_launch = true;

		return acceleration + rate;
	}

	/// <summary>
	/// Counts the player's last graded shift for the achievements: perfectShift (all perfect
	/// shifts) and perfectRow (the longest run of perfect shifts in one race).
	/// </summary>
	public void count_shift()
	{
		_perfectRow = _perfect ? _perfectRow + 1 : 0;
		if(_perfect)
			PlayerPrefs.SetInt("perfectShift", PlayerPrefs.GetInt("perfectShift") + 1);
		if(_perfectRow > PlayerPrefs.GetInt("perfectRow"))
			PlayerPrefs.SetInt("perfectRow", _perfectRow);
	}
}
