using UnityEngine;

/// <summary>
/// Marks a bike's front wheel; the rider finds it and turns it.
/// </summary>
public class WheelsRotation : MonoBehaviour {
}
