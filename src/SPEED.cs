using UnityEngine;

/// <summary>
/// Road speed from the engine revs.
/// </summary>
public class SPEED {

	private float _gearRatio;
	private float _rpm;
	private float _speed;
	private bool _shifted;

	/// <summary>
	/// km/h: the wheel turns rpm / (gearRatio * sprocketRatio) times a minute and rolls pi *
	/// wheelDiameter (in cm) each turn, scaled by grip (0 to 1). greenZone, rpmLimit and
	/// acceleration are not used.
	/// </summary>
	public float speed_calculation(float rpm, float wheelDiameter, float gearRatio, float sprocketRatio, float greenZone, float rpmLimit, float acceleration, float grip)
	{
		// After a shift the revs still belong to the gear left until RPM_Drop has brought them down
		// by the ratio of the gears, so the speed holds until they climb in the new gear.
		if(gearRatio != _gearRatio)
		{
			_gearRatio = gearRatio;
			_shifted = true;
			_rpm = rpm;
			return _speed;
		}
		if(_shifted && rpm <= _rpm)
		{
			_rpm = rpm;
			return _speed;
		}
		_shifted = false;
		_rpm = rpm;
		// cm per minute to km per hour: * 60 / 100000.
		_speed = rpm / (gearRatio * sprocketRatio) * Mathf.PI * wheelDiameter * 0.0006f * grip;
		return _speed;
	}
}
