/*
 * Data holder pairing a GameObject with state and type strings.
 */
using UnityEngine;

public class Wardrobe  {
	public GameObject nameObj;
	public string state;
	public string type;
}
