/*
 * On Start, turns pixel values given for a design resolution into fractions and maps them onto the
 * world-space rectangle the main camera shows at the object's depth. Awake only caches the camera.
 * Update is empty, so the placement is done once and not redone if the screen changes.
 */
using UnityEngine;

/// <summary>
/// Positions and scales the object relative to the visible screen area.
/// </summary>
public class PlaceAcc : MonoBehaviour
{
	public bool affectPosition;
	public bool affectScale;
	public float xPositionPercentage;
	public float yPositionPercentage;
	public float actualXLength = 1f;
	public float actualYLength = 1f;
	
	private float zPosition;
	private Camera _mainCamera;
	public float addOffsetX;

	public float currWidth;
	public float currHeight;

	public float PosX;
	public float PosY;
	public float PosZ;

	public float targetWidth;
	public float targetHeight;

	private string _objectName;
	private Vector3 _scalePercentage;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake ()
	{
		_mainCamera = Camera.main;
		xPositionPercentage += addOffsetX;

	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		_objectName = this.gameObject.name;

		// For example, PosX 480 with targetWidth 960 gives 0.5, which puts the object halfway
		// across the visible width.
		xPositionPercentage = PosX/targetWidth;
		yPositionPercentage = PosY/targetHeight;
		zPosition = PosZ;

		this.transform.localPosition = new Vector3( this.transform.localPosition.x, this.transform.localPosition.y, zPosition);
		
		_scalePercentage.x = currWidth/targetWidth;
		_scalePercentage.y = currHeight/targetHeight;
		_scalePercentage.z = 1.0f;
		
		// The depth passed in is the object's local z minus the camera's world z, so the corners
		// lie on the object's plane only when its parent adds no offset in z.
		Vector3 screenBottomLeft = this._mainCamera.ScreenToWorldPoint(new Vector3(0, 0, this.transform.localPosition.z - this._mainCamera.transform.position.z));
		Vector3 screenTopRight = this._mainCamera.ScreenToWorldPoint(
			new Vector3(Screen.width, Screen.height, this.transform.localPosition.z - this._mainCamera.transform.position.z));
		
		float screenWidth = screenTopRight.x - screenBottomLeft.x;
		float screenHeight = screenTopRight.y - screenBottomLeft.y;
		
		if (this.affectPosition)
		{
			this.transform.position = new Vector3(
				screenBottomLeft.x + (screenWidth * xPositionPercentage),
				screenBottomLeft.y + (screenHeight * yPositionPercentage),
				screenTopRight.z);
		}

		if (this.affectScale)
		{
			// With actualXLength as the object's width at scale 1, the resulting width is the
			// fraction times screenWidth; with the default of 1, the scale equals that world
			// width.
			this.transform.localScale = new Vector3(
				_scalePercentage.x * (screenWidth / actualXLength),
				_scalePercentage.y * (screenHeight / actualYLength),
				this.transform.localScale.z);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}



}
