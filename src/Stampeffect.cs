/*
 * Eases the object toward a z of -0.5 while slowly spinning it, starts a one-time camera shake
 * when it gets there, and blends the signature's tint colour toward full opacity.
 */
using UnityEngine;

public class Stampeffect : MonoBehaviour {
	private Transform mytransform;
	Vector3 position;
	Vector3 lookat;
	float vibration;
	public GameObject signature;
	Color color;
	Color opaqueColor;
	bool once = false;
	// Use this for initialization
	void Start () {
		mytransform = transform;
		position = mytransform.position;
		position.z = -0.5f;
		lookat = Vector3.zero;
		color = signature.renderer.material.GetColor("_TintColor");
		opaqueColor = color;
		opaqueColor.a = 1f;
	}
	
	// Update is called once per frame
	void Update () {
		mytransform.position = Vector3.Lerp(mytransform.position, position, Time.deltaTime * 20f);
		mytransform.RotateAroundLocal(Vector3.back,Time.deltaTime);
		if(mytransform.position.z <= position.z && once == false){
			// Shake strength starts at 0.3 and drops by 0.1 per second, so it fades out after
			// about three seconds.
			vibration = 0.3f;
			once = true;
		}
		Camera.mainCamera.transform.position += Random.insideUnitSphere * Time.deltaTime * vibration;
		if(vibration > 0)
			vibration -= Time.deltaTime * 0.1f;
		signature.renderer.material.SetColor("_TintColor",color);
		color = Color.Lerp(color,opaqueColor,Time.deltaTime * 0.1f);
	}
}
