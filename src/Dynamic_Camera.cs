using UnityEngine;

/// <summary>
/// Rides along with John's bike during the race; each gear shift throws it back a little.
/// </summary>
public class Dynamic_Camera : MonoBehaviour {

	public static bool _gearshift;

	// Where the camera rides from the bike, and how far back a shift throws it.
	public Vector3 offset = new Vector3(2f, 1.5f, -4f);
	public float shiftKick = 1f;
	private float _kick;

	void LateUpdate () {
		if(_gearshift)
		{
			_kick = shiftKick;
			_gearshift = false;
		}
		// The kick fades out in about half a second.
		_kick = Mathf.Lerp(_kick, 0, Time.deltaTime * 4);

		Vector3 john = JohnPlayer.johnPlayer.transform.position;
		transform.position = john + offset + Vector3.back * _kick;
		transform.LookAt(john + Vector3.up);
	}
}
