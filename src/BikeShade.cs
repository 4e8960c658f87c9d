using UnityEngine;

/// <summary>
/// Bike shade.
/// </summary>
public class BikeShade : MonoBehaviour {
	// Use this for initialization
	private void Start () {
        // The material is turned green on start regardless of any colour picked elsewhere.
        renderer.material.SetColor("_BikeColor", Color.green);
	}
	
	// Update is called once per frame
	private void Update () {
	}
}
