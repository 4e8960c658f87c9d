using UnityEngine;

/// <summary>
/// The intro shots around John's bike before the race. It holds the burnout shot while the
/// burnout plays, has the helmet put on at the end of the rider shot, and ends in DYNAMICCAMERA,
/// where the dynamic camera takes over.
/// </summary>
public class StartCameraAnimation : MonoBehaviour {

	public static StartCameraAnimation startcam;

	public enum CAMERASTATES {BURNOUT, RIDER, HELMET, DYNAMICCAMERA}
	public CAMERASTATES _cameraStates;
	public bool wear_helmet;

	// Each shot lasts at least this many seconds.
	public float shotTime = 2f;
	private float _elapsed;

	void Awake () {
		startcam = this;
	}

	void Update () {
		_elapsed += Time.deltaTime;

		switch(_cameraStates)
		{
		case CAMERASTATES.BURNOUT:
			// Low behind the rear wheel, sliding across the smoke.
			shot(new Vector3(-1.5f + _elapsed * 0.5f, 0.5f, -3f));
			if(_elapsed >= shotTime && JohnPlayer.johnPlayer._animationState != JohnPlayer.ANIMATIONSTATES.BURNOUT)
				next(CAMERASTATES.RIDER);
			break;

		case CAMERASTATES.RIDER:
			// Side on, closing in on the rider.
			shot(new Vector3(3f - _elapsed * 0.5f, 1.2f, 0.5f));
			if(_elapsed >= shotTime)
			{
				wear_helmet = true;
				next(CAMERASTATES.HELMET);
			}
			break;

		case CAMERASTATES.HELMET:
			// In front of the rider while the helmet goes on.
			shot(new Vector3(0.8f, 1.6f, 2f - _elapsed * 0.3f));
			if(_elapsed >= shotTime)
				next(CAMERASTATES.DYNAMICCAMERA);
			break;
		}
	}

	void shot(Vector3 offset)
	{
		Vector3 john = JohnPlayer.johnPlayer.transform.position;
		transform.position = john + offset;
		transform.LookAt(john + Vector3.up);
	}

	void next(CAMERASTATES state)
	{
		_cameraStates = state;
		_elapsed = 0;
	}
}
