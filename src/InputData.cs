/*
 * Keeps the start, previous and current screen positions of one touch or drag, and turns their
 * differences into world-space offsets through the main camera. Every world-space method first
 * writes the given depth into the z of the positions it uses. This changes the stored fields, so
 * they keep that depth after the call.
 */
using UnityEngine;

public class InputData : ScriptableObject
{
	public Vector3 startPos = new Vector3(0, 0, 0);
	public Vector3 prevPos = new Vector3(0, 0, 0);
	public Vector3 endPos = new Vector3(0, 0, 0);
	
	//during touchMove - distance from previous point to current point - in pixels. 
	public Vector3 GetDiffScreenPoint ()
	{
			
		return (endPos - prevPos);
	}
	
	public Vector3 GetDiffWorldPoint (float zValue)
	{
		// ScreenToWorldPoint reads z as the distance from the camera, so both points must share
		// the requested depth before they are converted.
		endPos.z = prevPos.z = zValue;
		
		return (Camera.main.ScreenToWorldPoint (endPos) - Camera.main.ScreenToWorldPoint (prevPos));
	}
	
	//for horizontal and vertical movements
	public float GetDiffWorldPoint (float zValue, int side)
	{
		endPos.z = prevPos.z = zValue;
		
		//Camera will go behind z=0 if zValue is set negative, 
		//so reversing scroll controls. 
		int trans = ((Vector3.Dot (Camera.main.transform.forward, Vector3.forward) > 0) ? 1 : -1);
		float diff = 0;
		Vector3 val = Camera.main.ScreenToWorldPoint (endPos) - Camera.main.ScreenToWorldPoint (prevPos);
		
	
		if (side == 0) {
			// The sign comes from x, but the size is the length of the whole vector. For example,
			// val (0.3, 0.4, 0) gives 0.5, or -0.5 when the camera faces world -z.
			diff = (val.x > 0) ? val.magnitude * trans : -val.magnitude * trans;
		} else {
			// Vertical results take their sign from y and are never flipped by trans.
			diff = (val.y > 0) ? val.magnitude : -val.magnitude;
		}
		return diff;
	}
	
	public Vector3 GetDistanceCoveredWorld (float zValue)
	{
		endPos.z = startPos.z = zValue;
		return (Camera.main.ScreenToWorldPoint (endPos) - Camera.main.ScreenToWorldPoint (startPos));
	}
	
	public float GetDistanceCoveredWorld (float zValue, int side)
	{
		endPos.z = startPos.z = zValue;
		
		int trans = ((Vector3.Dot (Camera.main.transform.forward, Vector3.forward) > 0) ? 1 : -1);
		float diff = 0;
		Vector3 val = Camera.main.ScreenToWorldPoint (endPos) - Camera.main.ScreenToWorldPoint (startPos);
		
		if (side == 0) {
			diff = (val.x > 0) ? val.magnitude * trans : -val.magnitude * trans;
		} else {
			diff = (val.y > 0) ? val.magnitude : -val.magnitude;
		}
		return diff;
	}
}
