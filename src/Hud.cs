/*
 * Runs the race HUD each frame while the game manager is RUNNING. It turns the tachometer needle
 * from the player's rpm, prints gear, speed and elapsed time, and lights four shift lamps and a
 * shift prompt against the current gear's green zone. It also swaps the shift and nitro button
 * textures. It reads the JohnPlayer, IInputManager, IGameInfo, Timer and IGameManager singletons,
 * writes back only _perfectShift and vibrate_once, and eases the HUD between two anchor
 * transforms.
 */
using UnityEngine;

public class Hud : MonoBehaviour {

/// <summary>
/// Set by the first Hud to wake; later instances leave it pointing at the first.
/// </summary>
public static Hud _hud;

/// <summary>
///   Declaration
/// </summary>
///   
Transform mytransform;
public GameObject accelerator;
public GameObject meter;
public GameObject shift;
public GameObject nos;
public GameObject niddle;
public GameObject shift_light1;
public GameObject shift_light2;
public GameObject shift_light3;
public GameObject shift_light4;
public Transform hud_pos1;
public Transform hud_pos2;

/// <summary>
/// Index 0 is the idle upshift texture and 1 the pressed one.
/// </summary>
public Texture[] shift_button = new Texture[2];

/// <summary>
/// Index 0 means nitro unavailable, 1 available (set once in Start) and 2 while the nitro touch
/// flag is up; with nitro enabled and no press the last texture stays.
/// </summary>
public Texture[] nos_button = new Texture[3];

//shift lights textures
public Texture light1;
public Texture light2;
public Texture light3;
public Texture light4;
public Texture light4a;
 public Texture alpha;


/// <summary>
/// Start picks the face whose number equals the rpm limit exactly, so any other limit keeps the
/// material's existing texture.
/// </summary>
public Texture meter_11;
public Texture meter_12;
public Texture meter_14;
public Texture meter_16;
public Texture meter_18;


float _rotation;
public Rect _acceleratorRect;
public TextMesh _gearText;
public TextMesh _speedText;
public TextMesh _timeText;
public Transform shifttextposition;
/// <summary>
/// Set true by lights() when the rpm sits inside the green zone below sixth gear, and false by its
/// other branches.
/// </summary>
public bool _perfectShift;
public TextMesh shifttextmesh;
/// <summary>
///  Initialize
/// </summary>
///      
Vector3 initialposition;

void Awake () {

	if(_hud == null)_hud = this;
}

 void Start () 
{

	mytransform = transform;
	_shiftText = SHIFTTEXT.NILL;
	//=============================================

		if(JohnPlayer.johnPlayer._nitroEnable){
		nos.renderer.material.mainTexture = nos_button[1];
		}	
		
		if(JohnPlayer.johnPlayer._rpmLimit == 11000)
			meter.renderer.material.mainTexture = meter_11;
		if(JohnPlayer.johnPlayer._rpmLimit == 12000)
			meter.renderer.material.mainTexture = meter_12;	
		if(JohnPlayer.johnPlayer._rpmLimit == 14000)
			meter.renderer.material.mainTexture = meter_14;
		if(JohnPlayer.johnPlayer._rpmLimit == 16000)
			meter.renderer.material.mainTexture = meter_16;
		if(JohnPlayer.johnPlayer._rpmLimit == 18000)
			meter.renderer.material.mainTexture = meter_18;	
		
	//=============================================
	return;
}
//=============================================

	void Update () 
	{

		switch(IGameManager.igameManager._gamePlayState)
		{
		case IGameManager.GAMEPLAYSTATE.RUNNING:
			update();
			break;

		case IGameManager.GAMEPLAYSTATE.PAUSE:
			break;
		}

		return;
	}
	//================
	void update()
	{
		if(JohnPlayer.johnPlayer._gameState == JohnPlayer.GAMESTATES.PRELAUNCH)
		{
			// WorldToScreenPoint measures y from the bottom while GUI rects measure from the top,
			// so y is flipped; the rect is a 128-pixel square centred on the accelerator.
			Vector3 pos = IInputManager._Iinput.hudcamera.WorldToScreenPoint(accelerator.transform.position);
			_acceleratorRect = new Rect(pos.x-64,Screen.height-pos.y-64,128,128);
		}

		// Linear sweep: 0 rpm gives -155.16 degrees, half the limit about -1.33, and the full
		// limit -155.16 + 307.66 = 152.5, which is the clamp's top, so over-revving pins the
		// needle there.
		_rotation = -155.16f + 307.66f*(JohnPlayer.johnPlayer._rpm / JohnPlayer.johnPlayer._rpmLimit);
		_rotation = Mathf.Clamp(_rotation,-155.16f,152.5f);
		niddle.transform.localRotation = Quaternion.Euler(270,_rotation,0);
		_gearText.text = JohnPlayer._Gear == 0 ? "N" : ""+JohnPlayer._Gear;
		_speedText.text = ""+System.Math.Round(JohnPlayer._BikeSpeed,2,System.MidpointRounding.AwayFromZero);
		// lights() runs before the vibration check, so a green-zone hit can buzz in this same
		// frame unless vibration is turned off.
		lights ();
		hud_positions();		
		if(JohnPlayer.johnPlayer._gameState == JohnPlayer.GAMESTATES.ONGAME)
		{
		shift_text ();
		}
		else 
		{
		shifttextmesh.text = string.Empty;	
		}
		//=========================
		if(IGameInfo.igameInfo._vibration == IGameInfo.VIBRATION.OFF)
			vibrate_once = false;
		//=============================================
		if(vibrate_once)
		{
		Handheld.Vibrate();
		vibrate_once = false;
		}

		if(JohnPlayer.johnPlayer._gameState == JohnPlayer.GAMESTATES.ONGAME)
		{
			// Adds a tiny random offset each race frame for a shaking effect.
			mytransform.localPosition += Random.insideUnitSphere * Time.deltaTime*0.01f;
			if(accelerator.active)accelerator.active = false;
		}
		
		//=============================================
		if(IInputManager._Iinput._gearShift && JohnPlayer._Gear < 6)
		shift.renderer.material.mainTexture = shift_button[1];
		else
		shift.renderer.material.mainTexture = shift_button[0];
		//=============================================

		if(JohnPlayer.johnPlayer._gameState == JohnPlayer.GAMESTATES.ONGAME)
		{
			_timeText.text = ""+ System.Math.Round(Timer._timer.seconds,3,System.MidpointRounding.AwayFromZero);
		}
		//=============================================

		if(!JohnPlayer.johnPlayer._nitroEnable)
		{
			nos.renderer.material.mainTexture = nos_button[0];
		}
		else 
		{
			if(IInputManager._Iinput._nitroShift)
			nos.renderer.material.mainTexture  = nos_button[2];
		}
		
		return;
	}
	//===================
	void lights()
	{
		//=============
		if(JohnPlayer.johnPlayer._rpm > JohnPlayer.johnPlayer._greenZone[JohnPlayer._Gear]-1500)
		{
			shift_light1.renderer.material.mainTexture = light1;
			_perfectShift = false;
		}
		else if(JohnPlayer.johnPlayer._rpm < JohnPlayer.johnPlayer._greenZone[JohnPlayer._Gear]-1500)
		{
		shift_light1.renderer.material.mainTexture = alpha;
		_perfectShift = false;
		}
		//============
		if(JohnPlayer.johnPlayer._rpm > JohnPlayer.johnPlayer._greenZone[JohnPlayer._Gear]-1000)
		{
			shift_light2.renderer.material.mainTexture = light2;
			_perfectShift = false;
		}
		else if(JohnPlayer.johnPlayer._rpm < JohnPlayer.johnPlayer._greenZone[JohnPlayer._Gear]-1000)
		{
			shift_light2.renderer.material.mainTexture = alpha;
			_perfectShift = false;
		}
		//============
		if(JohnPlayer.johnPlayer._rpm > JohnPlayer.johnPlayer._greenZone[JohnPlayer._Gear]-500)
		{
			shift_light3.renderer.material.mainTexture = light3;
			_perfectShift = false;
		}
		else if(JohnPlayer.johnPlayer._rpm < JohnPlayer.johnPlayer._greenZone[JohnPlayer._Gear]-500)
		{
			shift_light3.renderer.material.mainTexture = alpha;
			_perfectShift = false;
		}
		//============
		if(JohnPlayer.johnPlayer._rpm >= JohnPlayer.johnPlayer._greenZone[JohnPlayer._Gear] - JohnPlayer.johnPlayer._greenZoneLength/2 && JohnPlayer.johnPlayer._rpm < JohnPlayer.johnPlayer._greenZone[JohnPlayer._Gear] + JohnPlayer.johnPlayer._greenZoneLength/2)
		{
			if(JohnPlayer._Gear < 6)
			{
			shift_light4.renderer.material.mainTexture = light4;
			_perfectShift = true;
			vibrate_once = true;
			}
		}
		else if(JohnPlayer.johnPlayer._rpm < JohnPlayer.johnPlayer._greenZone[JohnPlayer._Gear])
		{
		shift_light4.renderer.material.mainTexture = alpha;
		_perfectShift = false;
		}
		//============
		if(JohnPlayer.johnPlayer._rpm > JohnPlayer.johnPlayer._greenZone[JohnPlayer._Gear]+JohnPlayer.johnPlayer._greenZoneLength/2)
		{
		shift_light4.renderer.material.mainTexture = light4a;
		_perfectShift = false;
		}
		return;
	}
	//===================
	void hud_positions()
	{
		// Each frame covers Time.deltaTime*5 of the remaining distance, about 8% at 60 frames per
		// second, so the HUD eases in; states not listed leave it in place.
		switch(JohnPlayer.johnPlayer._gameState)
		{
			case JohnPlayer.GAMESTATES.IDLE:	
				mytransform.position = Vector3.Lerp(mytransform.position, hud_pos1.position, Time.deltaTime*5);
				break;
			
			case JohnPlayer.GAMESTATES.PRELAUNCH:	
				mytransform.position = Vector3.Lerp(mytransform.position, hud_pos1.position, Time.deltaTime*5);
				break;
			
			case JohnPlayer.GAMESTATES.ONLAUNCH:	
				mytransform.position = Vector3.Lerp(mytransform.position, hud_pos1.position, Time.deltaTime*5);
				break;
			
			case JohnPlayer.GAMESTATES.ONGAME:	
				mytransform.position = Vector3.Lerp(mytransform.position, hud_pos1.position, Time.deltaTime*5);
				break;

			case JohnPlayer.GAMESTATES.WINLINE:	
				mytransform.position = Vector3.Lerp(mytransform.position, hud_pos2.position, Time.deltaTime*5);
				break;

		}

		return;
	}

	//============
	void shift_text()
	{
		// Later checks override earlier ones, so the highest threshold reached decides the text:
		// none more than 1000 above the zone, SHIFT at the zone, NOW from 400 below, GET READY from
		// 750 below. Between 3000 and 750 below, the text set earlier is kept.
		if(!JohnPlayer.johnPlayer._rpmDrop && JohnPlayer._Gear < 6){
		if (JohnPlayer.johnPlayer._rpm < JohnPlayer.johnPlayer._greenZone[JohnPlayer._Gear] - 3000)_shiftText = SHIFTTEXT.NILL;	
		if (JohnPlayer.johnPlayer._rpm >= JohnPlayer.johnPlayer._greenZone[JohnPlayer._Gear] - 750)_shiftText = SHIFTTEXT.GETREADY;
		if (JohnPlayer.johnPlayer._rpm >= JohnPlayer.johnPlayer._greenZone[JohnPlayer._Gear] - 400)_shiftText = SHIFTTEXT.NOW;
		if (JohnPlayer.johnPlayer._rpm >= JohnPlayer.johnPlayer._greenZone[JohnPlayer._Gear] )_shiftText = SHIFTTEXT.SHIFT;
		if (JohnPlayer.johnPlayer._rpm > JohnPlayer.johnPlayer._greenZone[JohnPlayer._Gear] + 1000)_shiftText = SHIFTTEXT.NILL;
		}else
		{
		_shiftText = SHIFTTEXT.NILL;
		}


		switch(_shiftText)
		{
		case SHIFTTEXT.GETREADY:
		shifttextmesh.text = "GET READY!!";
		// Only GET READY slides the text to its marked spot; NILL slides it back to local y -2 at
		// a third of that rate.
		shifttextmesh.transform.localPosition = Vector3.Lerp(shifttextmesh.transform.localPosition,shifttextposition.localPosition,Time.deltaTime*30);
		   break;
		case SHIFTTEXT.NOW:
		shifttextmesh.text = "    	     ";
		break;

		case SHIFTTEXT.SHIFT:
		shifttextmesh.text = "   SHIFT   "	;
		break;
		
		case SHIFTTEXT.NILL:
		shifttextmesh.text = string.Empty;
		Vector3 a = shifttextmesh.transform.localPosition;
		a.y = -2;
		shifttextmesh.transform.localPosition = Vector3.Lerp(shifttextmesh.transform.localPosition,a,Time.deltaTime*10);
		break;
		}
		return;
	}
	//=============================================

	
	
	//=============================================
	private SHIFTTEXT _shiftText;
	/// <summary>
	/// Raised by lights() in the green zone and cleared by update() after one vibration.
	/// </summary>
	public bool vibrate_once;
//	==============================================
	public enum SHIFTTEXT
	{
		GETREADY,
		NOW,
		SHIFT,
		NILL
	}
//	==============================================
}
