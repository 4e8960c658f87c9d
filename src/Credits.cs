/*
 * Scrolls the object up 1.4 units per frame, wrapping it to its start height after y passes 2200.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	private Vector3 _initialPosition;
	private bool firstTime = true;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (firstTime) {
			_initialPosition = gameObject.transform.position;
			firstTime = false;
		}
		gameObject.transform.position += new Vector3 (0, 1.4f, 0);
		if (gameObject.transform.position.y > 2200) {
			// Keeps the overshoot: start 0, y 2201 drops to 1.
			gameObject.transform.position -= new Vector3(0, 2200-_initialPosition.y, 0);
		}
	}

	void Reset() {
		gameObject.transform.position = _initialPosition;
	}
}
