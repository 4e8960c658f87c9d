using UnityEngine;

/// <summary>
/// Marks a bike's rear wheel; the rider finds it and turns it.
/// </summary>
public class WheelsRotation1 : MonoBehaviour {
}
