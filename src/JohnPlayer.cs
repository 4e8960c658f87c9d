/*
 * Runs the player's bike and rider through one drag race. Awake reads the selected bike's
 * parameters, and Start spawns the bike, rider and particle prefabs and picks a set of animation
 * clip names. Each frame while the game is running, a two-level state machine advances: Update
 * forwards to update, which flags the win line, hands off to the touch or accelerometer
 * dispatcher, then moves the transform by _BikeSpeed, spins the wheels and sets the engine pitch
 * from _rpm. The per-state methods lead from the intro animations through idle, revving, launch,
 * gear shifts and nitro to the finish, and each one moves on by writing _gameState or
 * _animationState. _Gear and _BikeSpeed are static so other scripts can read them, and
 * Install_Bike_parameters must run before Start builds the RPM and shift helpers from its values.
 */
using UnityEngine;

public class JohnPlayer : MonoBehaviour  
 {
	/// <summary>
	/// Set in Awake by the first instance only; loadprefab places every spawned object under this
	/// instance's transform.
	/// </summary>
	public static JohnPlayer 					    johnPlayer;
	
	private Transform 								mytransform;
	private GameObject[] 							prefabBike = new GameObject[3];
	private GameObject 								prefabJohn;
	private GameObject 								prefabnitro;
	private GameObject 								prefabdust;
	
	/// <summary>
	/// _animationState steps through the intro sequence in Animation_state_update, while current
	/// and previous record the last pair passed to Animations_Calls.
	/// </summary>
	public enum ANIMATIONSTATES						{PRELAUNCHWEARHELMET, BURNOUT, ACCELERATION, DEACCELERATION, STARTJERK, HALFWHEELIE, FULLWHEELIE, GEARSHIFT, NITRO, WIN, LOSE, IDLE1, IDLE2, STARTIDLE, STOPPIE}
	public ANIMATIONSTATES							_animationState;
	/// <summary>
	/// The state last started by Animations_Calls; callers pass a state every frame, and a match
	/// with this value makes the call return without restarting the clips.
	/// </summary>
	public ANIMATIONSTATES							current;
	public ANIMATIONSTATES							previous;		

	/// <summary>
	/// Player-side race phases, dispatched in Touch_update and Accelerometer_update; FADEOUT and
	/// GAMEOVERSTATES do nothing there.
	/// </summary>
	public enum GAMESTATES						 	{ANIMATION, IDLE, PRELAUNCH, ONLAUNCH, ONGAME, GEARSHIFT, NITRO, WINLINE, ENDRACE, FADEOUT, GAMEOVERSTATES}
	public GAMESTATES								_gameState;
			
	public enum BASIC_BIKE_TYPES					{SPORTS, RAJPUTANA}
	/// <summary>
	/// Set by loadbike from the bike name; Start uses it to choose the helmet's default clip.
	/// </summary>
	public BASIC_BIKE_TYPES							_basicBikeTypes;

	public enum BIKE_TYPES 							{NINJA, VMAX, RAJPUTANA_SHORT, RAJPUTANA_MID, RAJPUTANA_LONG}
	public BIKE_TYPES								_bikeTypes;	
	
	[HideInInspector]
	public GameObject 								_bike; 
	/// <summary>
	/// Rider instance created in Instantiate_objects and parented under this transform; it plays
	/// the rider half of each pair.
	/// </summary>
	public GameObject 								_John;
	private GameObject								_helmet;
	private GameObject 								_nitroparticles;
	public GameObject 								_dustparticles;
	private GameObject 								_dustparticles1;
	private GameObject 								stone1;
	private GameObject 								stone2;
	
	/// <summary>
	/// Bike clip names, filled by one of the Install_Animations_ methods; each is cross-faded
	/// together with its _J partner on the rider so both move in step.
	/// </summary>
	private string 									_Acceleration;
	private string									_Burnout;
	private string									_GearShift;
	private string 									_HalfWheelie;
	private string 									_IdleV01;
	private string 									_IdleV02;
	private string 									_Loose;
	private string 									_PrelaunchWearHelmet;
	private string 									_StartIdle;
	private string 									_StartJerk;
	private string 									_Stoppie;
	private string 									_Wheelie;	
	private string 									_removeWin;
	private string 									_blendStart;
		
	private string 									_deAcceleration;
	
	private string 									_nitro;
	private string 									_prelaunchidle1;
	private string 									_prelaunchidle2;
	
	/// <summary>
	/// Rider clip names, the partners of the bike clip names above, filled by the same installer.
	/// </summary>
	private string 									_JAcceleration;
	private string									_JBurnout;
	private string									_JGearShift;
	private string 									_JHalfWheelie;
	private string 									_JIdleV01;
	private string 									_JIdleV02;
	private string 									_JLoose;
	private string 									_JPrelaunchWearHelmet;
	private string 									_JStartIdle;
	private string 									_JStartJerk;
	private string 									_JStoppie;
	private string 									_JWheelie;	
	private string 									_JremoveWin;
	private string 									_JblendStart;
	
	private string 									_JdeAcceleration;
	private string 									_Jnitro;
	private string 									_Jprelaunchidle1;
	private string 									_Jprelaunchidle2;
	/// <summary>
	/// Clip names played on the helmet object found in Instantiate_objects.
	/// </summary>
	private string 									_Helmetwear;
	private string 									_Helmetremove;
	private string 									_Helmetmove;
	
	/// <summary>
	/// Created in Awake and filled from XML for the current bike; Install_Bike_parameters copies
	/// its values into the fields below.
	/// </summary>
	public JohnPlayerParameters  					jp;
	
	// Basic Parameters
	public float									_weight;
	public float 									_grip;
	public float 									_wheelDiameter;
	/// <summary>
	/// Indexed by gear: the race loops read _gearRatio[_Gear] with _Gear from 1 to 6, while the
	/// launch reads _gearRatio[_Gear-1].
	/// </summary>
	public float[] 									_gearRatio = new float[7];	
	
	// Speed Parameters
	public float 									_manualAcceleration;
	public float 									_manualDeacceleration;
	public float 									_autoAcceleration;
	public float 									_autoDeacceleration;
	public float 									_rpmLimit;
	public float									_rpmPeak;
	public float 									_frontSprocket;
	public float									_rearSprocket;
	public float 									_overHeatRPM;
	
	// Gear Shift - RPM
	public float					 				_earlyChangeRate;
	public float					 				_goodChangeRate;
	public float					 				_perfectChangeRate;
	public float					 				_lateChangeRate;
	
	/// <summary>
	/// Engine RPM; update turns it into engine pitch as maxpitch * _rpm / _rpmLimit.
	/// </summary>
	public float 									_rpm;	
	public float 									_sprocketRatio;
	/// <summary>
	/// 0 until launch, set to 1 by onlaunch_state_update, and raised one step per shift up to 6.
	/// </summary>
	public static int 								_Gear;	
	/// <summary>
	/// Read every frame by update to move the transform and rotate the wheels.
	/// </summary>
	public static float								_BikeSpeed;
		
	private RPM_Calculation 		 				_RPM;
	private Shift_Checker					 		_shiftChecker;
	
	public float									_greenZoneLength;
	/// <summary>
	/// Per-gear RPM targets computed in Install_Bike_parameters and passed to the shift checker,
	/// Auto_Acceleration and speed_calculation.
	/// </summary>
	public float[]									_greenZone = new float[7];
	
	private SPEED 									_speed;
	
	private WheelsRotation 							frontwheel; 
	private WheelsRotation1 						backwheel;
	
	private float 									elapsedTime;
	
	private Vector2 								Mouse_Position;
	
	/// <summary>
	/// Set true on each shift; while it is true, Auto_Deacceleration runs each frame and its return
	/// value becomes the new flag, which holds back Auto_Acceleration above first gear.
	/// </summary>
	public bool 									_rpmDrop;
	
	private float 									speed;
	private bool 									_timeTo100Registered;
	private bool									_finishStatsRegistered;
	
	public Vector3 									_rateOfChange;
	/// <summary>
	/// Makes the first prelaunch idle pair start only once.
	/// </summary>
	private bool 									_prelaunch_animation;
	
	/// <summary>
	/// Highest speed computed so far in the race; _BikeSpeed eases toward it.
	/// </summary>
	private float 									peakSpeed;
	public float 									_maxSpeed;
	public float 									_timer;
	public float 									_timeToSpeed100;
	
	/// <summary>
	/// Added to the computed speed; nitro_update raises it toward _boostRate for _nitroPeriod
	/// seconds of _elapsedTime and then lets it fall.
	/// </summary>
	private float 									_speedBooster ;
	private float 									_boostRate ;
	private float 									_nitroPeriod ;
	private float 									_elapsedTime ;
	public  bool  									_nitroEnable ;
	
	/// <summary>
	/// Guards the one-time finish actions in both the win and the lose branch of
	/// winline_state_update.
	/// </summary>
	private bool									win_animation;
	private bool									nitro_animation;
	
	/// <summary>
	/// 1 from Start; set every frame in the IDLE state to 3 or 1.2 depending on jp._basictype.
	/// </summary>
	private float 									maxpitch;
	
	[HideInInspector]
	public   Camera									_main;
	/// <summary>
	/// Multiplies the deceleration rate after the win line: 2 on a win and 0.1 on a loss.
	/// </summary>
	private float 									slowdownbikespeed = 1.0f;
	
	private float 									temp_speed;
	public bool		level_loaded;
	/// <summary>
	/// Makes burnout dust emission switch on only once.
	/// </summary>
	private bool 									burnoutparticles ;
	
	/// <summary>
	/// Value stored under the "currBike" preference; loadbike switches on it, and loadprefab treats
	/// "bike9" differently.
	/// </summary>
	string 											current_bike;
	
	
	/// <summary>
	/// Unity runs Awake before Start, so the parameter fields are already filled when Start builds
	/// the shift checker from _rpmPeak and the change rates.
	/// </summary>
	void Awake()
	{
		if (johnPlayer == null)
			johnPlayer = this;
		
		jp = (JohnPlayerParameters)ScriptableObject.CreateInstance("JohnPlayerParameters");
		current_bike = PlayerPrefs.GetString("currBike");
		jp.read_xml(current_bike);
		jp.read_upgrade_xml(current_bike);
		Install_Bike_parameters();
	}

	// Use this for initialization
	void Start () 
	{
		mytransform = transform;
		_main = Camera.main;
		// loadbike must come first: Instantiate_objects renames _bike, and the wheel lookups below
		// search under it.
		loadbike(jp._basictype, jp._biketype, current_bike);
		Instantiate_objects(Resources.Load("John/JOHN1") as GameObject);
		
		_Gear = 0;
		_BikeSpeed = 0;

		_RPM			 = new RPM_Calculation();
		// The checker is built from the peak RPM and is then given the four change rates that
		// Install_Bike_parameters copied.
		_shiftChecker	 = new Shift_Checker(_rpmPeak);
		_shiftChecker 	 .change_rates(_earlyChangeRate, _goodChangeRate, _perfectChangeRate, _lateChangeRate);
		
		_speed			 = new SPEED();
		
		// Wheel components under the bike instance; update rotates both of them every frame.
		frontwheel 		 =  _bike.GetComponentInChildren<WheelsRotation>();
		backwheel		 =  _bike.GetComponentInChildren<WheelsRotation1>();
		
		maxpitch		 = 1.0f;
		
		// The helmet's idle clip name depends on the bike family.
		switch(_basicBikeTypes)
		{
		case BASIC_BIKE_TYPES.RAJPUTANA:
			_helmet.animation.CrossFade("H_R_default");
			break;
					
		case BASIC_BIKE_TYPES.SPORTS:
			_helmet.animation.CrossFade("Default");
			break;
		}
	}
	
	/// <summary>
	/// Only the RUNNING play state advances anything; under PAUSE nothing moves, because all motion
	/// happens inside update.
	/// </summary>
	void Update () 
	{
		switch(IGameManager.igameManager._gamePlayState)
		{
		case IGameManager.GAMEPLAYSTATE.RUNNING :
			update();
			break;
		
		case IGameManager.GAMEPLAYSTATE.PAUSE :
			break;
		}
	}
	
	void update()
	{
		// Past the win line, every frame forces WINLINE unless the race has already reached
		// ENDRACE, so earlier states cannot resume.
		if(mytransform.position.z >= IGameManager.igameManager._winLine.transform.position.z )
		{
			if(_gameState != GAMESTATES.ENDRACE)
					_gameState = GAMESTATES.WINLINE;
		}
		
		switch(IGameInfo.igameInfo._inputtype)
		{
		case IGameInfo.INPUTTYPE.TOUCH :
			Touch_update();
			break; 
		
		case IGameInfo.INPUTTYPE.ACCELEROMETER:
			Accelerometer_update();
			break;
		}
		
		// Forward step per frame is speed / 60 * deltaTime * 100; for example, _BikeSpeed 60 with
		// deltaTime 0.02 gives 60/60 * 0.02 * 100 = 2 units.
		_rateOfChange = Vector3.forward * (_BikeSpeed/60.0f) * Time.deltaTime * 100.0f;
		
		// The angle is not scaled by deltaTime: at speed 100 each wheel turns 100 * 3.14 * 0.5 =
		// 157 per frame whatever the frame rate.
		float _wheelrotation = _BikeSpeed * 3.14f * 0.5f;
		
		frontwheel.transform.RotateAroundLocal(Vector3.right,_wheelrotation);
		backwheel.transform.RotateAroundLocal(Vector3.right,_wheelrotation);

		mytransform.position += _rateOfChange;	
		
		// For example, maxpitch 1.2, _rpm 6000 and _rpmLimit 12000 give pitch 0.6.
		SFXManager._sfxManager.Engine.pitch = maxpitch * (_rpm / _rpmLimit);
	}
	
	/// <summary>
	/// Starts the bike and rider clip pair for a state; every case stores the state in current, so
	/// repeated per-frame calls with the same state return at once, and previous keeps the state
	/// that was replaced.
	/// </summary>
	void Animations_Calls(ANIMATIONSTATES state)
	{
		if(current == state)
			{
			return;
			}
		else
			previous = current;
				
		switch(state)
		{
		case ANIMATIONSTATES.PRELAUNCHWEARHELMET :
			Animation_Crossfade(_PrelaunchWearHelmet,_JPrelaunchWearHelmet);
			
			// The helmet plays its wear clip alongside the rider's prelaunch clip.
			_helmet.animation.Play(_Helmetwear);
			current = state;
			
			break;
			
		case ANIMATIONSTATES.BURNOUT :			
			Animation_Crossfade(_Burnout,_JBurnout);
			
			
			SFXManager._sfxManager.burnout.Play();
			current = state;
			
			break;
			
		case ANIMATIONSTATES.ACCELERATION:					
			// Playback speed scales with RPM: _rpm 6000 of a 12000 limit gives 0.5 * 0.6 = 0.3,
			// and the bike clip also gets weight 0.5.
			Animation_Crossfade(_Acceleration,_JAcceleration,_rpm/_rpmLimit * 0.6f);
			
			current = state;
			break;
		
		case ANIMATIONSTATES.DEACCELERATION:					
			// The deceleration clips start part-way in, at rpm / limit * 2 seconds, so 6000 of
			// 12000 starts them at 1 second.
			Animation_Crossfade_time(_deAcceleration,_JdeAcceleration  ,_rpm/_rpmLimit * 2f);
			
			current = state;
			break;
				
		case ANIMATIONSTATES.STARTJERK:				
			Animation_Crossfade(_StartJerk,_JStartJerk);
			current = state;
			break;
			
		case ANIMATIONSTATES.HALFWHEELIE :			
			Animation_Crossfade(_HalfWheelie,_JHalfWheelie);
			
			current = state;			
			break;
			
		case ANIMATIONSTATES.FULLWHEELIE :			
			Animation_Crossfade(_Wheelie,_JWheelie);
				
			current = state;			
			break;
			
		case ANIMATIONSTATES.GEARSHIFT :
			Animation_Crossfade(_GearShift,_JGearShift);
							 
			current = state;
			break;
			
		case ANIMATIONSTATES.NITRO :
			Animation_Crossfade(_nitro,_Jnitro);
			
			current = state;
			break;
			
		case ANIMATIONSTATES.WIN:
			Animation_Crossfade(_removeWin,_JremoveWin)	;
			// The win case also cross-fades the helmet into its remove clip.
			_helmet.animation.CrossFade(_Helmetremove);
			
			current = state;
			break;
			
		case ANIMATIONSTATES.LOSE:
			Animation_Crossfade(_Loose,_JLoose,0.5f)	;
			
			current = state;
			break;
			
		case ANIMATIONSTATES.IDLE1 :
			Animation_Crossfade(_IdleV01,_JIdleV01)	;
			
			current = state;
			break;
			
		case ANIMATIONSTATES.IDLE2 :
			Animation_Crossfade(_IdleV02, _JIdleV02);
			
			current = state;
			break;
		
		case ANIMATIONSTATES.STARTIDLE :
			Animation_Crossfade(_StartIdle,_JStartIdle)	;
			
			current = state;
			break;
						
		case ANIMATIONSTATES.STOPPIE :
			Animation_Crossfade(_Stoppie,_JStoppie);
	
			current = state;
			break;
		}
	}
	
	/// <summary>
	/// Spawns the rider at this object's position, parents it, names both objects, finds the helmet
	/// child and then lets the texture and helmet singletons load their meshes onto it.
	/// </summary>
	void Instantiate_objects(GameObject player)
	{
		_John = Instantiate(player , transform.position, Quaternion.identity) as GameObject;
		_John.transform.parent = mytransform;
		
		_bike.name = "John_Bike";
		_John.name = "John_Player";
		
		_helmet = _John.transform.FindChild("Helmet_base_wear").gameObject;
		
		JohnTextureManager._johntexturemanager.PlayerPrefsloader();
		JohnTextureManager._johntexturemanager.getchild_obj();
		
		Helmet._helmet.LoadHelmets(JohnTextureManager._johntexturemanager.helmetmesh, JohnTextureManager._johntexturemanager.second_helmet);
	}
	
	/// <summary>
	/// Copies the XML values and then derives the working values below; only the copied fields come
	/// from jp.
	/// </summary>
	void Install_Bike_parameters()
	{
		_weight 				= jp._weight;
		_grip					= jp._grip;
		
		_wheelDiameter 			= jp._wheelDiameter;
		
		_gearRatio[0]			= jp._gearRatio0;
		_gearRatio[1]			= jp._gearRatio1;
		_gearRatio[2]			= jp._gearRatio2;
		_gearRatio[3]			= jp._gearRatio3;
		_gearRatio[4]			= jp._gearRatio4;
		_gearRatio[5]		    = jp._gearRatio5;
		_gearRatio[6]			= jp._gearRatio6;
		
		_manualAcceleration 	= jp._manualAcceleration;
		_manualDeacceleration	= jp._manualDeacceleration;
		_autoAcceleration 		= jp._autoAcceleration;
		_autoDeacceleration		= jp._autoDeacceleration;
		_rpmLimit 				= jp._rpmLimit;
		_rpmPeak				= jp._rpmPeak;
		_frontSprocket 			= jp._frontSprocket;
		_rearSprocket			= jp._rearSprocket;
		_overHeatRPM			= jp._overHeatRPM;
		
		_earlyChangeRate		= jp._earlyChangeRate;
		_goodChangeRate			= jp._goodChangeRate;
		_perfectChangeRate		= jp._perfectChangeRate;
		_lateChangeRate			= jp._lateChangeRate;
		
		_greenZoneLength		= 500.0f;
		_rpm 					= 1000.0f;
		// Grip is scaled down, for example 800 becomes 0.8.
		_grip 					= _grip/1000.0f;
		_boostRate				= 7;

		// For example, a rear sprocket of 42 and a front of 15 give 2.8.
		_sprocketRatio 			= _rearSprocket/_frontSprocket;
		// Heavier bikes accelerate less: weight 200 takes 2 off the automatic rate.
		_autoAcceleration 		= _autoAcceleration - (_weight/100f);
		
		_nitroEnable			= jp._nitro;
		_nitroPeriod			=1.6f;
		
		// Green zones are offsets from the first two: with peak 8000 and limit 12000 the table is
		// 8000, 10000, 9300, 8600, 9800, 10700, 10400.
		_greenZone[0] 			= _rpmPeak;
		_greenZone[1] 			= (_rpmLimit + _rpmPeak)*0.5f;
		_greenZone[2] 			= _greenZone[1] - 700;
		_greenZone[3] 			= _greenZone[2] - 700;
		_greenZone[4] 			= _greenZone[3] + 1200;
		_greenZone[5] 			= _greenZone[4] + 900;
		_greenZone[6] 			= _greenZone[5] - 300;
		
		_speedBooster			= 0;
	}
	
	
	/// <summary>
	/// Dispatch for touch input; only the prelaunch and on-game steps differ from
	/// Accelerometer_update.
	/// </summary>
	void Touch_update()
	{
		switch(_gameState)
		{
		case GAMESTATES.ANIMATION :
			Animation_state_update();
			break;
			
		case GAMESTATES.IDLE :	
			Idle_state_update();
			
			// Idle pitch ceiling depends on the bike family string from the XML.
			maxpitch = jp._basictype == "RAJPUTANA" ? 3 : 1.2f ;
		
			break;
			
		case GAMESTATES.PRELAUNCH:
			prelaunch_state_update();	
			break;
		
		case GAMESTATES.ONLAUNCH :
			onlaunch_state_update();
			break;		

		case GAMESTATES.ONGAME:
			onGame_state_update();
			break;				
		
		case GAMESTATES.WINLINE :
			winline_state_update();
			break;	
		
		case GAMESTATES.ENDRACE :	
			endrace_state_update();
			break;
		
		case GAMESTATES.FADEOUT:
			break;
			
		case GAMESTATES.GAMEOVERSTATES :
			break;
		}	
	}
	
	/// <summary>
	/// Dispatch for accelerometer input, using the _acc_ variants for the prelaunch and on-game
	/// steps.
	/// </summary>
	void Accelerometer_update()
	{
		switch(_gameState)
		{
		case GAMESTATES.ANIMATION :
			Animation_state_update();
			break;
			
		case GAMESTATES.IDLE :	
			Idle_state_update();
			maxpitch = jp._basictype == "RAJPUTANA" ? 3 : 1.2f ;
			break;
			
		case GAMESTATES.PRELAUNCH:
			prelaunch_state_acc_update();	
			break;
		
		case GAMESTATES.ONLAUNCH :
			onlaunch_state_update();
			break;		

		case GAMESTATES.ONGAME:
			onGame_state_acc_update();
			break;				
		
		case GAMESTATES.WINLINE :
			winline_state_update();
			break;	
		
		case GAMESTATES.ENDRACE :	
			endrace_state_update();
			break;
		
		case GAMESTATES.FADEOUT:
			break;
			
		case GAMESTATES.GAMEOVERSTATES :
			break;
		}
	}
	
	/// <summary>
	/// Runs the intro sequence: burnout waits for the start camera's BURNOUT state, then the
	/// prelaunch idle, helmet wearing and start idle follow, and the last step hands over to the
	/// IDLE game state.
	/// </summary>
	void Animation_state_update()
	{
				
		switch(_animationState)
		{
		case ANIMATIONSTATES.BURNOUT :		
			if(StartCameraAnimation.startcam._cameraStates == StartCameraAnimation.CAMERASTATES.BURNOUT)
			{
				Animations_Calls(ANIMATIONSTATES.BURNOUT);
				
				// During burnout the back wheel gets an extra fixed spin each frame on top of the
				// one in update.
				backwheel.transform.RotateAroundLocal(Vector3.right,20.0f);
				
				if(!burnoutparticles)
				{
					_dustparticles.particleEmitter.emit = true;
				
					_dustparticles.transform.GetChild(0).particleEmitter.emit = true;
					burnoutparticles = true;
				}
				
				FadeIn._fadein.fading = true; 
				
				// When the rider's burnout clip ends, the sequence moves to the prelaunch idle.
				if(!_John.animation.IsPlaying(_JBurnout))
					_animationState = ANIMATIONSTATES.IDLE1;				
			}
			break;
			
		case ANIMATIONSTATES.IDLE1 :
			_dustparticles.particleEmitter.emit = false;
			_dustparticles.transform.GetChild(0).particleEmitter.emit = false;
			
			if(!_prelaunch_animation)
			{
				Animation_Crossfade(_prelaunchidle1,_Jprelaunchidle1);
				_prelaunch_animation = true;
			}
			
			// Once the first idle clip stops, the second idle pair is cross-faded in, and this
			// call repeats every frame after that.
			if(!_John.animation.IsPlaying(_Jprelaunchidle1))
			{
				Animation_Crossfade(_prelaunchidle2,_Jprelaunchidle2);
			}
				
			// The start camera's wear_helmet flag moves the sequence on.
			if(StartCameraAnimation.startcam.wear_helmet)
				_animationState = ANIMATIONSTATES.PRELAUNCHWEARHELMET;
			break;
			
		
		
		case ANIMATIONSTATES.PRELAUNCHWEARHELMET:
			Animations_Calls(ANIMATIONSTATES.PRELAUNCHWEARHELMET);
			
			// When the helmet-wearing clip ends, a fade-out is started with its own speeds, and
			// STARTIDLE waits for it.
			if(!_John.animation.IsPlaying(_JPrelaunchWearHelmet))
			{
				FadeIn._fadein._fadestate 	  = FadeIn.FADESTATE.FADEOUT;
				FadeIn._fadein.fadeout		  = true;
				FadeIn._fadein.fadeoutspeed   = 2.5f;
				FadeIn._fadein.fadeinspeed    = 3.5f;
				
				_animationState = ANIMATIONSTATES.STARTIDLE;
			}
			break;
			
		case ANIMATIONSTATES.STARTIDLE:
			// FadeIn clears fadeout when the fade is done; until then the player stays in
			// STARTIDLE.
			if(!FadeIn._fadein.fadeout)
			{
				
				if (StartCameraAnimation.startcam._cameraStates == StartCameraAnimation.CAMERASTATES.DYNAMICCAMERA)
				{
					_main.GetComponent<StartCameraAnimation>().enabled = false;
					_main.GetComponent<Dynamic_Camera>().enabled = true;
				}
				
				_gameState = GAMESTATES.IDLE;
			}
			break;
			
		}
		// Set on every call, whatever the animation state.
		level_loaded = true;
	}
	
	/// <summary>
	/// Runs every frame in IDLE: it keeps the fade in, the camera switch, the stopped burnout
	/// sound, the dust off and the hidden helmet in place, while the RPM idles.
	/// </summary>
	void Idle_state_update()
	{
		Animations_Calls(ANIMATIONSTATES.STARTIDLE);
		
		FadeIn._fadein.fading = true;
		FadeIn._fadein.fadeout = false;
		FadeIn._fadein.fadeinspeed = 3;
		FadeIn._fadein._fadestate = FadeIn.FADESTATE.FADEIN;
		
		SFXManager._sfxManager.burnout.Stop();
		
		elapsedTime += Time.deltaTime;
		
		// RPM swings between 900 and 1100; cos(elapsedTime * 5) repeats about every 1.26 seconds.
		_rpm = 1000.0f + 100.0f * Mathf.Cos(elapsedTime*5);
		
		_main.GetComponent<StartCameraAnimation>().enabled = false;
		_main.GetComponent<Dynamic_Camera>().enabled = true;
		
		_dustparticles.particleEmitter.emit = false;
		_dustparticles.transform.GetChild(0).particleEmitter.emit = false;
		
		Helmet._helmet.hid_helmet();
		
	}
	
	/// <summary>
	/// Runs for a single frame: it selects first gear, moves to ONGAME, and rates the launch from
	/// the manual RPM against the first green zone, with the result replacing _autoAcceleration.
	/// </summary>
	void onlaunch_state_update()
	{
		_Gear = 1;
		_gameState = GAMESTATES.ONGAME;
	
		_autoAcceleration = _shiftChecker.Checker(_RPM.Manual_RPM, _greenZone[_Gear-1] ,  _autoAcceleration, _greenZoneLength);
		
		// A perfect launch gives the full wheelie and any other launch the half wheelie.
		if(_shiftChecker.perfect_launch)
		{
			Animations_Calls(ANIMATIONSTATES.FULLWHEELIE);
		}
		
		else
		{			
			Animations_Calls(ANIMATIONSTATES.HALFWHEELIE);						
		}

		// _Gear was just set to 1, so this branch always runs here, and it reads index 0 of both
		// tables.
		if(_Gear > 0)
			speed 	= _speed.speed_calculation(_RPM.Auto_RPM, _wheelDiameter, _gearRatio[_Gear-1],_sprocketRatio , _greenZone[_Gear -1], _rpmLimit, _autoAcceleration, _grip);
		
		if(speed > _BikeSpeed)
		{
			// Lerp clamps its factor of 10 to 1, so _BikeSpeed jumps straight to speed whenever
			// speed is higher.
			_BikeSpeed = Mathf.Lerp(_BikeSpeed, speed, 10);
		}	
	}

	/// <summary>
	/// Runs every frame after the win line: it stops the particles, records the finish stats once,
	/// and then acts on the race result while easing RPM and speed down.
	/// </summary>
	void winline_state_update()
	{
		_dustparticles.particleEmitter.emit = false;
		
		if(_nitroparticles != null)
		_nitroparticles.particleEmitter.emit = false;
		
		if(!_finishStatsRegistered)
		{
			_maxSpeed =_BikeSpeed;
			_timer 	  = Timer._timer.seconds;
			_finishStatsRegistered = true;
		}
		
		// Reactivates the helmet object with its renderer turned off.
		if(!_helmet.active)
		{
			_helmet.active = true;
			_helmet.GetComponent<MeshRenderer>().enabled = false;
		}
		
		switch(IGameManager.igameManager._raceResult)
		{
		// While the result is still being evaluated, only the slowdown below runs.
		case IGameManager.RACERESULT.EVALUATION :
			break;
		
		case IGameManager.RACERESULT.WIN :
			// On a win the stoppie, brake sound, front dust and faster slowdown start once.
			if(!win_animation)
			{
				Animations_Calls(ANIMATIONSTATES.STOPPIE);
				
				SFXManager._sfxManager.soundHandler(SFXManager.SOUNDSTATES.BREAK);
				
				_dustparticles1.particleEmitter.emit = true;
		
				slowdownbikespeed = 2.0f;
				
				win_animation = true;
			}
			
			// Once the bike has stopped, the end camera takes over, and the win clip and ENDRACE
			// wait for that camera to start rolling.
			if(_BikeSpeed <=0)
			{			
				_main.GetComponent<Dynamic_Camera>().enabled = false;
				_main.GetComponent<EndCameraAnimation>().enabled = true;
				_dustparticles1.particleEmitter.emit = false;
				if(EndCameraAnimation.endCamera.rollingcamera)
				{
					Animations_Calls(ANIMATIONSTATES.WIN);
					
					SFXManager._sfxManager.win_sound();
						
					_gameState = GAMESTATES.ENDRACE;
				}
			}
			break;
			
		case IGameManager.RACERESULT.LOSE :
			if(!win_animation)
			{
				Animations_Calls(ANIMATIONSTATES.LOSE);	
				
				// On a loss the bike coasts slowly, and invokelose ends the race one second later.
				slowdownbikespeed = 0.1f;
				Invoke("invokelose",1);
				win_animation = true;
			}
			break;
		}
		_rpm = Mathf.Lerp(_rpm,1000, Time.deltaTime);
		
		// With deltaTime 0.02 and factor 2, speed loses 4 percent of itself each frame.
		_BikeSpeed = Mathf.Lerp(_BikeSpeed,0, Time.deltaTime * slowdownbikespeed );
		
		// Below 1 the speed is set to zero, which lets the win branch's stopped test pass.
		if(_BikeSpeed <= 1.0f)
		_BikeSpeed = _BikeSpeed - _BikeSpeed;
	}
	
	/// <summary>
	/// Called each frame while nitro is pressed and enabled. The boost rises toward 7 (at deltaTime
	/// 0.02 the first frame goes from 0 to 1.4) for 1.6 seconds and then decays.
	/// </summary>
	void nitro_update()
	{
		_elapsedTime += Time.deltaTime;
	
		if(_elapsedTime < _nitroPeriod)		
			_speedBooster = Mathf.Lerp(_speedBooster, _boostRate, Time.deltaTime * 10f);
			
		if(_elapsedTime >= _nitroPeriod)
		{
			_speedBooster = Mathf.Lerp(_speedBooster, 0, Time.deltaTime * 5f);
			
			if(_nitroparticles != null)
			if(_nitroparticles.particleEmitter.emit)
				_nitroparticles.particleEmitter.emit = false;
			
			// When the decayed boost reaches 1 or less, nitro input is cleared and nitro is
			// disabled, so it fires only once per race.
			if(_speedBooster <= 1)
			{
				IInputManager._Iinput._nitroShift = false;
				_nitroEnable = false;
			}
		}	 
	}
	
	/// <summary>
	/// In ENDRACE nothing is updated here; update still moves the player by _BikeSpeed, which is
	/// zero by this point on a win.
	/// </summary>
	void endrace_state_update()
	{
		
	}
	
	/// <summary>
	/// Touch prelaunch: the RPM rises while a touch is inside the accelerator rectangle and falls
	/// otherwise, until the game manager reaches RACESTART.
	/// </summary>
	void prelaunch_state_update()
	{
		Animations_Calls(ANIMATIONSTATES.ACCELERATION);
		
		RaceTree._raceTree.tree_init = true;
		
		
		Mouse_Position.x = Input.mousePosition.x;
		// Input.mousePosition counts y from the bottom of the screen and GUI rectangles count from
		// the top, so y is flipped before the Contains test.
		Mouse_Position.y = Screen.height - Input.mousePosition.y;
		
		if(IInputManager._Iinput.touch)
		{
			if(Hud._hud._acceleratorRect.Contains(Mouse_Position))
			{				
				// The rate is scaled by deltaTime * 100, so the rise is tied to time and not to
				// frame count.
				_rpm = _RPM.Manual_Acceleration(_manualAcceleration * Time.deltaTime *100,_rpmLimit);
			}
			
			else 
			{
				_rpm = _RPM.Manual_Deacceleration(_manualDeacceleration);	
			}
		}
		
		else
		{
			_rpm = _RPM.Manual_Deacceleration(_manualDeacceleration);	
		}
		
		if(IGameManager.igameManager._gameState == IGameManager.GAMESTATES.RACESTART)
		{
			_gameState = GAMESTATES.ONLAUNCH;	
		}
	}
	
	void onGame_state_update()
	{
		// The acceleration clip is requested only when no shift, nitro or wheelie clip is playing,
		// so those clips run to their end.
		if(!_bike.animation.IsPlaying(_GearShift))
			if(current != ANIMATIONSTATES.NITRO)
			if(!_bike.animation.IsPlaying(_HalfWheelie))
			if(!_bike.animation.IsPlaying(_Wheelie))
				Animations_Calls(ANIMATIONSTATES.ACCELERATION);
				
		// In first gear a manual RPM left above the automatic one from the launch falls first;
		// after that, _rpm follows Auto_RPM.
		if (_Gear == 1 && _RPM.Manual_RPM > _RPM.Auto_RPM)
			_rpm = _RPM.Manual_Deacceleration(_manualDeacceleration);
		
		if(_Gear > 1 || _RPM.Manual_RPM <= _RPM.Auto_RPM)
    		_rpm = _RPM.Auto_RPM;
		
		if (_rpmDrop)
			_rpmDrop = _RPM.Auto_Deacceleration(_autoDeacceleration);

		// After a shift, acceleration waits until the drop finishes, except in first gear, where
		// it always runs.
		if(!_rpmDrop || _Gear == 1)
			_RPM.Auto_Acceleration(_autoAcceleration, _rpmLimit, _greenZone[_Gear], _overHeatRPM);
		
		if(IInputManager._Iinput._gearShift)
		{
			// Shifts stop at sixth gear, and a press made in sixth stays set.
			if(_Gear < 6)
			{
			_Gear++ ;
			temp_speed = _BikeSpeed;
			
			// The drop gets the old and new gear ratios, so a larger step between ratios can give
			// a larger fall.
			_RPM.RPM_Drop(_gearRatio[_Gear-1],_gearRatio[_Gear], _sprocketRatio, _RPM.Auto_RPM);
			// After the increment, _Gear-1 is the gear just left, so the shift is rated against
			// the green zone that Auto_Acceleration was using.
			_autoAcceleration = _shiftChecker.Checker(_RPM.Auto_RPM,_greenZone[_Gear -1 ], _autoAcceleration, _greenZoneLength);
			_shiftChecker.count_shift();
			
			_rpmDrop = true;
			
			Animations_Calls(ANIMATIONSTATES.GEARSHIFT);
			
			_dustparticles.particleEmitter.emit = true;
			
			Dynamic_Camera._gearshift = true;
			
			SFXManager._sfxManager.soundHandler(SFXManager.SOUNDSTATES.GEAR);
			
			// Clearing the flag makes one press give one shift.
			IInputManager._Iinput._gearShift = false;
			}
		}
		
		if(IInputManager._Iinput._nitroShift && _nitroEnable)
		{
			nitro_update();
			
			if(!nitro_animation)
			{
				Animations_Calls(ANIMATIONSTATES.NITRO);
				
				SFXManager._sfxManager.soundHandler(SFXManager.SOUNDSTATES.NITRO);
				
				_nitroparticles.particleEmitter.emit = true;
				
				nitro_animation = true;
			}
		}
			
		if(_Gear > 0)
			speed 	= _speed.speed_calculation(_RPM.Auto_RPM, _wheelDiameter, _gearRatio[_Gear],_sprocketRatio , _greenZone[_Gear], _rpmLimit, _autoAcceleration, _grip) + _speedBooster;
		
		// peakSpeed only ever rises, so the bike never slows during the race even while RPM drops
		// after a shift.
		if(speed > peakSpeed)
		{
			peakSpeed = speed;
		}
		
		// Eases toward the peak at deltaTime * 3 per frame, so at 0.02 the gap closes by 6 percent
		// each frame.
		_BikeSpeed = Mathf.Lerp(_BikeSpeed, peakSpeed, Time.deltaTime*3f);
	
		// The stone emitter is looked up by name every frame; each frame it emits, another call to
		// invokestone is scheduled for two seconds later to stop the dust.
		if(GameObject.Find("Stone_01").particleEmitter.emit)
			Invoke("invokestone",2);
		
		// Once 100 is reached and recorded, the rest of this method no longer runs.
		if(_timeTo100Registered)
			return;
		
		if(_BikeSpeed >= 100f && !_timeTo100Registered)
		{
			_timeToSpeed100 = Timer._timer.seconds;
			
			_timeTo100Registered = true;
			
		}		
	}
	
	/// <summary>
	/// Accelerometer prelaunch: there is no throttle input, the RPM climbs on its own, and the
	/// camera switch is repeated every frame.
	/// </summary>
	void prelaunch_state_acc_update()
	{
		
		_main.GetComponent<StartCameraAnimation>().enabled = false;
		_main.GetComponent<Dynamic_Camera>().enabled = true;
		
		RaceTree._raceTree.tree_init = true;
	// Overwrites the copied manual rate each frame: peak 8000 at deltaTime 0.02 gives 40.
	_manualAcceleration = (_rpmPeak) * Time.deltaTime * 0.25f;
		
		_rpm = _RPM.Manual_Acceleration(_manualAcceleration,_rpmLimit);	
	}
	
	/// <summary>
	/// Same as onGame_state_update, except that shifts come from acc_ongame_shift and do not turn
	/// on the dust.
	/// </summary>
	void onGame_state_acc_update()
	{
		if(!_bike.animation.IsPlaying(_GearShift))
			if(current != ANIMATIONSTATES.NITRO)
			if(!_bike.animation.IsPlaying(_HalfWheelie))
			if(!_bike.animation.IsPlaying(_Wheelie))
				Animations_Calls(ANIMATIONSTATES.ACCELERATION);
				
		if (_Gear == 1 && _RPM.Manual_RPM > _RPM.Auto_RPM)
			_rpm = _RPM.Manual_Deacceleration(_manualDeacceleration);
		
		if(_Gear > 1 || _RPM.Manual_RPM <= _RPM.Auto_RPM)
    		_rpm = _RPM.Auto_RPM;
		
		if (_rpmDrop)
			_rpmDrop = _RPM.Auto_Deacceleration(_autoDeacceleration);

		if(!_rpmDrop || _Gear == 1)
			_RPM.Auto_Acceleration(_autoAcceleration, _rpmLimit, _greenZone[_Gear], _overHeatRPM);
		
		if(IInputManager._Iinput.acc_ongame_shift)
		{
			if(_Gear < 6)
			{
			_Gear++ ;
			temp_speed = _BikeSpeed;
			
			_RPM.RPM_Drop(_gearRatio[_Gear-1],_gearRatio[_Gear], _sprocketRatio, _RPM.Auto_RPM);
			_autoAcceleration = _shiftChecker.Checker(_RPM.Auto_RPM,_greenZone[_Gear -1 ], _autoAcceleration, _greenZoneLength);
			_shiftChecker.count_shift();
			
			_rpmDrop = true;	
			
			Dynamic_Camera._gearshift = true;
			
			Animations_Calls(ANIMATIONSTATES.GEARSHIFT);
			
			SFXManager._sfxManager.soundHandler(SFXManager.SOUNDSTATES.GEAR);
			
			IInputManager._Iinput.acc_ongame_shift = false;
			}
		}
		
		if(IInputManager._Iinput._nitroShift && _nitroEnable)
		{
			nitro_update();
			
			if(!nitro_animation)
			{
				Animations_Calls(ANIMATIONSTATES.NITRO);
				
				SFXManager._sfxManager.soundHandler(SFXManager.SOUNDSTATES.NITRO);
				
				_nitroparticles.particleEmitter.emit = true;
				
				nitro_animation = true;
			}
		}
		
		if(_Gear > 0)
			speed 	= _speed.speed_calculation(_RPM.Auto_RPM, _wheelDiameter, _gearRatio[_Gear],_sprocketRatio , _greenZone[_Gear], _rpmLimit, _autoAcceleration, _grip) + _speedBooster;
		
		if(speed > peakSpeed)
		{
			peakSpeed = speed;
		}
		
		_BikeSpeed = Mathf.Lerp(_BikeSpeed, peakSpeed, Time.deltaTime*3f);	
				
		if(GameObject.Find("Stone_01").particleEmitter.emit)
			Invoke("invokestone",2);
		
		if(_timeTo100Registered)
			return;
		
		if(_BikeSpeed >= 100f && !_timeTo100Registered)
		{
			_timeToSpeed100 = Timer._timer.seconds;
			
			_timeTo100Registered = true;
			
		}
	}
 	
	/// <summary>
	/// Cross-fades the bike and rider clips together so both models stay in step.
	/// </summary>
	void Animation_Crossfade(string bike, string player)
	{
		_bike.animation.CrossFade(bike);
		_John.animation.CrossFade(player);
	}
	
	/// <summary>
	/// Sets the bike clip's weight to 0.5 and both clips' playback speed before cross-fading.
	/// </summary>
	void Animation_Crossfade(string bike, string player, float speed)
	{
		_bike.animation[bike].weight = 0.5f;
		_bike.animation[bike].speed = speed;
		_John.animation[player].speed = speed;
		
		_bike.animation.CrossFade(bike);
		_John.animation.CrossFade(player);
	}
	
	/// <summary>
	/// Sets both clips' start time before cross-fading.
	/// </summary>
	void Animation_Crossfade_time(string bike, string player, float time)
	{
		_bike.animation[bike].time = time;
		_John.animation[player].time = time;
		
		_bike.animation.CrossFade(bike);
		_John.animation.CrossFade(player);		
	}

	/// <summary>
	/// Like the speed variant, but Play switches clips at once instead of blending.
	/// </summary>
	void Animation_Play_withspeed(string bike, string player, float speed)
	{
		_bike.animation[bike].speed = speed;
		_John.animation[player].speed = speed;
		
		_bike.animation.Play(bike);
		_John.animation.Play(player);
	}
	
	/// <summary>
	/// Like the time variant, but Play switches clips at once instead of blending.
	/// </summary>
	void Animation_Play_time(string bike, string player, float time)
	{
		_bike.animation[bike].time = time;
		_John.animation[player].time = time;
		
		_bike.animation.Play(bike);
		_John.animation.Play(player);
	}
	
	/// <summary>
	/// Runs through Invoke one second after the lose clip starts and ends the race in the game
	/// manager.
	/// </summary>
	void invokelose()
	{
		IGameManager.igameManager._gameState = IGameManager.GAMESTATES.RACEEND;
	}
	
	/// <summary>
	/// Runs through Invoke two seconds after the stone emitter is seen and turns off the back-wheel
	/// dust.
	/// </summary>
	void invokestone()
	{
		_dustparticles.particleEmitter.emit = false;
	}

	/// <summary>
	/// Fills every clip-name field for one bike family and restarts the intro at BURNOUT; the other
	/// installers follow the same pattern.
	/// </summary>
	public void Install_Animations_NINJA()
	{
		_animationState = 		 ANIMATIONSTATES.BURNOUT;
		_Acceleration = 		 "B_Accel";
		_Burnout = 				 "B_burnout";
		_GearShift =			 "B_GearShift";
		_HalfWheelie = 			 "B_HalfWheelie";
		_IdleV01 = 				 "B_IdleV01";
		_IdleV02 =				 "B_IdleV02";
		_Loose = 				 "B_Loose";
		_PrelaunchWearHelmet =   "B_PrelaunchWearHelmet";
		_StartIdle =			 "B_StartIdle";
		_StartJerk = 			 "B_StartJerk";
		_Stoppie =				 "B_Stoppie";
		_Wheelie =				 "B_Wheelie";	
		_removeWin = 			 "B_Remove+win";			
		_deAcceleration = 		 "B_DeAccel";
		_nitro =				 "B_Nitro";			
		_prelaunchidle1 = 		 "B_PrelaunchIdle";
		_prelaunchidle2 = 		 "B_PrelaunchIdle02";	
		
		_JAcceleration = 		 "C_Accel";
		_JBurnout = 			 "C_burnout";
		_JGearShift = 			 "C_GearShift";
		_JHalfWheelie = 		 "C_HalfWheelie";
		_JIdleV01 = 			 "C_IdleV01";
		_JIdleV02 = 			 "C_IdleV02";
		_JLoose = 				 "C_Loose";
		_JPrelaunchWearHelmet =  "C_PrelaunchWearHelmet";
		_JStartIdle =			 "C_StartIdle";
		_JStartJerk = 			 "C_StartJerk";
		_JStoppie =				 "C_Stoppie";
		_JWheelie = 			 "C_Wheelie";	
		_JremoveWin = 			 "C_Remove+win";	
		_Jnitro = 				 "C_Nitro";			
		_JdeAcceleration = 		 "B_DeAccel";
		_Jprelaunchidle1 = 		 "C_PrelaunchIdle";
		_Jprelaunchidle2 = 		 "C_PrelaunchIdle02";	
		
		_Helmetwear 	 = 		 "H_PrelaunchWearHelmet";
		_Helmetremove	 =		 "H_Remove+win";
		_Helmetmove		 =		 "H_PrelaunchIdle02";
	}
	
	public void Install_Animations_VMAX()
	{
		_animationState = 		 ANIMATIONSTATES.BURNOUT;
		_Acceleration = 		 "B_V_Acceleration";
		_Burnout = 				 "B_V_Burnout";
		_GearShift =			 "B_V_GearShift";
		_HalfWheelie = 			 "B_V_HalfWheelie";
		_IdleV01 = 				 "B_V_Idle01";
		_IdleV02 =				 "B_V_Idle02";
		_Loose = 				 "B_V_Loose";
		_PrelaunchWearHelmet =   "B_V_PrelaunchWearHelmet";
		_StartIdle =			 "B_V_StartIdle";
		_StartJerk = 			 "B_V_StartJerk";
		_Stoppie =				 "B_V_Stoppie";
		_Wheelie =				 "B_V_Wheelie";	
		_removeWin = 			 "B_V_RemoveHelmet+Win";			
		_deAcceleration = 		 "B_V_Deceleration";
		_nitro =				 "B_V_Nitro";			
		_prelaunchidle1 = 		 "B_V_PrelaunchIlde01";
		_prelaunchidle2 = 		 "B_V_PrelaunchIdle02";		
		
		_JAcceleration = 		 "C_Accel";
		_JBurnout = 			 "C_burnout";
		_JGearShift = 			 "C_GearShift";
		_JHalfWheelie = 		 "C_HalfWheelie";
		_JIdleV01 = 			 "C_IdleV01";
		_JIdleV02 = 			 "C_IdleV02";
		_JLoose = 				 "C_Loose";
		_JPrelaunchWearHelmet =  "C_PrelaunchWearHelmet";
		_JStartIdle =			 "C_StartIdle";
		_JStartJerk = 			 "C_StartJerk";
		_JStoppie =				 "C_Stoppie";
		_JWheelie = 			 "C_Wheelie";	
		_JremoveWin = 			 "C_Remove+win";	
		_Jnitro = 				 "C_Nitro";			
		_JdeAcceleration = 		 "B_DeAccel";
		_Jprelaunchidle1 = 		 "C_PrelaunchIdle";
		_Jprelaunchidle2 = 		 "C_PrelaunchIdle02";	
		
		_Helmetwear 	 = 		 "H_PrelaunchWearHelmet";
		_Helmetremove	 =		 "H_Remove+win";
		_Helmetmove		 =		 "H_PrelaunchIdle02";
	}
	
	/// <summary>
	/// In this family, several bike states such as wheelie, half wheelie, lose and stoppie reuse
	/// idle clips.
	/// </summary>
	public void Install_Animations_RAJPUTANA_SHORT()
	{
		_animationState = 		 ANIMATIONSTATES.BURNOUT;
		_Acceleration = 		 "B_RS_Acceleration";		
		_Burnout = 				 "B_RS_Burnout";
		_GearShift =			 "B_RS_GearShift";
		_HalfWheelie = 			 "B_RS_IdleV01";
		_IdleV01 = 				 "B_RS_Idle01";
		_IdleV02 =				 "B_RS_Idle02";
		_Loose = 				 "B_RS_Idle01";
		_PrelaunchWearHelmet =   "B_RS_prelaunch+WearHelmet";
		_StartIdle =			 "B_RS_StartIdle";
		_StartJerk = 			 "B_RS_StartJerk";
		_Stoppie =				 "B_RS_Idle01";
		_Wheelie =				 "B_R_IdleV01";	
		_removeWin = 			 "B_RS_removeHelmet+Win";			
		_deAcceleration = 		 "B_RS_Deceleration";
		_nitro =				 "B_RS_Nitro";			
		_prelaunchidle1 = 		 "B_RS_PrelaunchIdle01";
		_prelaunchidle2 = 		 "B_RS_PrelaunchIdle02";		
		
		_JAcceleration = 		 "C_R_Accel";
		_JBurnout = 			 "C_R_Burnout";
		_JGearShift = 			 "C_R_GearShift";
		_JHalfWheelie = 		 "C_R_IdleV01";
		_JIdleV01 = 			 "C_R_IdleV01";
		_JIdleV02 = 			 "C_R_IdleV02";
		_JLoose = 				 "C_R_loose";
		_JPrelaunchWearHelmet =  "C_R_prelaunch+WearHelmet";
		_JStartIdle =			 "C_R_StartIdle";
		_JStartJerk = 			 "C_R_StartJerk";
		_JStoppie =				 "C_R_Stop";
		_JWheelie = 			 "C_R_IdleV01";	
		_JremoveWin = 			 "C_R_removeHelmet+Win";	
		_Jnitro = 				 "C_R_Nitro";			
		_JdeAcceleration = 		 "C_R_Deaccel";
		_Jprelaunchidle1 = 		 "C_R_PrelaunchIdle01";
		_Jprelaunchidle2 = 		 "C_R_PrelaunchIdle02";	
		
		_Helmetwear 	 = 		 "H_R_prelaunch+WearHelmet";
		_Helmetremove	 =		 "H_R_removeHelmet+Win";
		_Helmetmove		 =		 "H_R_PrelaunchIdle02";
	}
	
	public void Install_Animations_RAJPUTANA_MID()
	{
		_Acceleration = 		 "B_R_Accel";
		_Burnout = 				 "B_R_Burnout";
		_GearShift =			 "B_R_GearShift";
		_HalfWheelie = 			 "B_R_IdleV01";
		_IdleV01 = 				 "B_R_IdleV01";
		_IdleV02 =				 "B_R_IdleV02";
		_Loose = 				 "B_R_IdleV01";
		_PrelaunchWearHelmet =   "B_R_prelaunch+WearHelmet";
		_StartIdle =			 "B_R_StartIdle";
		_StartJerk = 			 "B_R_StartJerk";
		_Stoppie =				 "B_R_Stop";
		_Wheelie =				 "B_R_IdleV01";	
		_removeWin = 			 "B_R_removeHelmet+Win";			
		_deAcceleration = 		 "B_R_Deaccel";
		_nitro =				 "B_R_Nitro";			
		_prelaunchidle1 = 		 "B_R_PrelaunchIdle01";
		_prelaunchidle2 = 		 "B_R_PrelaunchIdle02";		
		
		_JAcceleration = 		 "C_R_Accel";
		_JBurnout = 			 "C_R_Burnout";
		_JGearShift = 			 "C_R_GearShift";
		_JHalfWheelie = 		 "C_R_IdleV01";
		_JIdleV01 = 			 "C_R_IdleV01";
		_JIdleV02 = 			 "C_R_IdleV02";
		_JLoose = 				 "C_R_loose";
		_JPrelaunchWearHelmet =  "C_R_prelaunch+WearHelmet";
		_JStartIdle =			 "C_R_StartIdle";
		_JStartJerk = 			 "C_R_StartJerk";
		_JStoppie =				 "C_R_Stop";
		_JWheelie = 			 "C_R_IdleV01";	
		_JremoveWin = 			 "C_R_removeHelmet+Win";	
		_Jnitro = 				 "C_R_Nitro";			
		_JdeAcceleration = 		 "C_R_Deaccel";
		_Jprelaunchidle1 = 		 "C_R_PrelaunchIdle01";
		_Jprelaunchidle2 = 		 "C_R_PrelaunchIdle02";	
		
		_Helmetwear 	 = 		 "H_R_prelaunch+WearHelmet";
		_Helmetremove	 =		 "H_R_removeHelmet+Win";
		_Helmetmove		 =		 "H_R_PrelaunchIdle02";
		
		_animationState = ANIMATIONSTATES.BURNOUT;
	}
	
	public void Install_Animations_RAJPUTANA_LONG()
	{
		_animationState = 		 ANIMATIONSTATES.BURNOUT;
		_Acceleration = 		 "B_RL_Acceleration";
		_Burnout = 				 "B_RL_Burnout";
		_GearShift =			 "B_RL_GearShift";
		_HalfWheelie = 			 "B_RL_IdleV01";
		_IdleV01 = 				 "B_RL_IdleV01";
		_IdleV02 =				 "B_RL_IdleV02";
		_Loose = 				 "B_RL_IdleV01";
		_PrelaunchWearHelmet =   "B_RL_prelaunch+WearHelmet";
		_StartIdle =			 "B_RL_StartIdle";
		_StartJerk = 			 "B_RL_StartJerk";
		_Stoppie =				 "B_RL_IdleV01";
		_Wheelie =				 "B_RL_IdleV01";	
		_removeWin = 			 "B_RL_removeHelmet+Win";			
		_deAcceleration = 		 "B_RL_Deceleration";
		_nitro =				 "B_RL_Nitro";			
		_prelaunchidle1 = 		 "B_RL_PrelaunchIdle01";
		_prelaunchidle2 = 		 "B_RL_PrelaunchIdle02";	
		
		_JAcceleration = 		 "C_R_Accel";
		_JBurnout = 			 "C_R_Burnout";
		_JGearShift = 			 "C_R_GearShift";
		_JHalfWheelie = 		 "C_R_IdleV01";
		_JIdleV01 = 			 "C_R_IdleV01";
		_JIdleV02 = 			 "C_R_IdleV02";
		_JLoose = 				 "C_R_loose";
		_JPrelaunchWearHelmet =  "C_R_prelaunch+WearHelmet";
		_JStartIdle =			 "C_R_StartIdle";
		_JStartJerk = 			 "C_R_StartJerk";
		_JStoppie =				 "C_R_Stop";
		_JWheelie = 			 "C_R_IdleV01";	
		_JremoveWin = 			 "C_R_removeHelmet+Win";	
		_Jnitro = 				 "C_R_Nitro";			
		_JdeAcceleration = 		 "C_R_Deaccel";
		_Jprelaunchidle1 = 		 "C_R_PrelaunchIdle01";
		_Jprelaunchidle2 = 		 "C_R_PrelaunchIdle02";	
		
		_Helmetwear 	 = 		 "H_R_prelaunch+WearHelmet";
		_Helmetremove	 =		 "H_R_removeHelmet+Win";
		_Helmetmove		 =		 "H_R_PrelaunchIdle02";
	}
	
	/// <summary>
	/// Starts the intro at IDLE1 instead of BURNOUT; loadprefab also sets the IDLE game state for
	/// "bike9", the name that selects this installer.
	/// </summary>
	public void Install_Animations_CBR()
	{
		_animationState = 		 ANIMATIONSTATES.IDLE1;
		_Acceleration = 		 "B_Accel";
		_Burnout = 				 "B_burnout";
		_GearShift =			 "B_GearShift";
		_HalfWheelie = 			 "B_HalfWheelie";
		_IdleV01 = 				 "B_IdleV01";
		_IdleV02 =				 "B_IdleV02";
		_Loose = 				 "B_Loose";
		_PrelaunchWearHelmet =   "B_PrelaunchWearHelmet";
		_StartIdle =			 "B_StartIdle";
		_StartJerk = 			 "B_StartJerk";
		_Stoppie =				 "B_Stoppie";
		_Wheelie =				 "B_Wheelie";	
		_removeWin = 			 "B_Remove+win";			
		_deAcceleration = 		 "B_DeAccel";
		_nitro =				 "B_Nitro";			
		_prelaunchidle1 = 		 "B_PrelaunchIdle";
		_prelaunchidle2 = 		 "B_PrelaunchIdle02";	 
		
		_JAcceleration = 		 "C_Accel";
		_JBurnout = 			 "C_burnout";
		_JGearShift = 			 "C_GearShift";
		_JHalfWheelie = 		 "C_HalfWheelie";
		_JIdleV01 = 			 "C_IdleV01";
		_JIdleV02 = 			 "C_IdleV02";
		_JLoose = 				 "C_Loose";
		_JPrelaunchWearHelmet =  "C_PrelaunchWearHelmet";
		_JStartIdle =			 "C_StartIdle";
		_JStartJerk = 			 "C_StartJerk";
		_JStoppie =				 "C_Stoppie";
		_JWheelie = 			 "C_Wheelie";	
		_JremoveWin = 			 "C_Remove+win";	
		_Jnitro = 				 "C_Nitro";			
		_JdeAcceleration = 		 "B_DeAccel";
		_Jprelaunchidle1 = 		 "C_PrelaunchIdle";
		_Jprelaunchidle2 = 		 "C_PrelaunchIdle02";	
		
		_Helmetwear 	 = 		 "H_PrelaunchWearHelmet";
		_Helmetremove	 =		 "H_Remove+win";
		_Helmetmove		 =		 "H_PrelaunchIdle02";
	}
	
	/// <summary>
	/// Spawns the bike, two dust emitters and a nitro emitter with every emitter off, and attaches
	/// each one to a named child whose path depends on whether the bike is "bike9".
	/// </summary>
	public void loadprefab(string bike_path, string dust_path , string nitro_path)
	{
		// Uses the static johnPlayer rather than this, so objects go under whichever instance
		// registered first in Awake.
		_bike = Instantiate(Resources.Load(bike_path), johnPlayer.transform.position, Quaternion.identity) as GameObject;
		_bike.transform.parent = johnPlayer.transform;
		
		_dustparticles = Instantiate(Resources.Load(dust_path), johnPlayer.transform.position, Quaternion.identity) as GameObject;
		if(current_bike != "bike9")
		{			
			_dustparticles.transform.parent = _bike.transform.FindChild("mesh").transform.FindChild("backwheel").transform.FindChild("dust");
		}
		else
		{
			_dustparticles.transform.parent = _bike.transform.FindChild("dust").transform;
			// For "bike9" the player starts in IDLE, so the intro animation states are not run.
			_gameState = GAMESTATES.IDLE;
		}
		_dustparticles.particleEmitter.emit = false;
		
		// A second instance of the same dust prefab, placed at the front wheel, is what the win
		// branch turns on while braking.
		_dustparticles1 = Instantiate(Resources.Load(dust_path), johnPlayer.transform.position, Quaternion.identity) as GameObject;
		
		if(current_bike != "bike9")
		{	
			_dustparticles1.transform.parent = _bike.transform.FindChild("mesh").transform.FindChild("frontwheel").transform.FindChild("dust1");
		}
		else
		{
			_dustparticles1.transform.parent = _bike.transform.FindChild("body").transform.FindChild("handle").transform.FindChild("ft_wheel_suspention").transform.FindChild("FT_wheel_Ball").transform.FindChild("dust1");
		}
		_dustparticles1.particleEmitter.emit = false;
		
		_nitroparticles = Instantiate(Resources.Load(nitro_path), johnPlayer.transform.position, Quaternion.identity) as GameObject;
		
		if(current_bike != "bike9")
			_nitroparticles.transform.parent = _bike.transform.FindChild("mesh").transform.FindChild("silencer").transform.FindChild("nitro");
		
		else
		{
			_nitroparticles.transform.parent = _bike.transform.FindChild("body").transform.FindChild("bk_handle").transform.FindChild("bk_suspention").transform.FindChild("nitro").transform;
		}
		
		_nitroparticles.particleEmitter.emit = false;
	}
	
	/// <summary>
	/// Builds the prefab paths, spawns the bike, and maps the bike name to a family and a clip-name
	/// installer; for example, "bike3" loads "IBikes/bike3B" and installs the short family clips.
	/// </summary>
	public void loadbike(string basic, string bike, string bikename)
	{
		string dustpath,nitropath,bikepath;
		
		dustpath = "Particles/dust_001";
		nitropath = "Particles/Fire_Pup";
		bikepath = "IBikes/" + bikename +"B";
		loadprefab(bikepath,dustpath,nitropath);
		
		// A name missing from the switch keeps SPORTS and installs no clip names.
		_basicBikeTypes = BASIC_BIKE_TYPES.SPORTS;
		
		switch(bikename)
		{
		case "bike1":
			_basicBikeTypes = BASIC_BIKE_TYPES.RAJPUTANA;
			Install_Animations_RAJPUTANA_MID();
			break;
		
		case "bike2":
			_basicBikeTypes = BASIC_BIKE_TYPES.SPORTS;
			Install_Animations_NINJA();
			break;
		
		case "bike3":
			_basicBikeTypes = BASIC_BIKE_TYPES.RAJPUTANA;
			Install_Animations_RAJPUTANA_SHORT();
			break;
		
		case "bike4":
			_basicBikeTypes = BASIC_BIKE_TYPES.RAJPUTANA;
			Install_Animations_RAJPUTANA_MID();
			break;
		
		case "bike5":
			_basicBikeTypes = BASIC_BIKE_TYPES.SPORTS;
			Install_Animations_NINJA();
			break;
		
		case "bike6":
			_basicBikeTypes = BASIC_BIKE_TYPES.RAJPUTANA;
			Install_Animations_RAJPUTANA_SHORT();
			break;
		
		case "bike7":
			_basicBikeTypes = BASIC_BIKE_TYPES.RAJPUTANA;
			Install_Animations_RAJPUTANA_LONG();
			break;
		
		case "bike8":
			_basicBikeTypes = BASIC_BIKE_TYPES.SPORTS;
			Install_Animations_NINJA();
			break;
				
		
		case "bike9":
			_basicBikeTypes = BASIC_BIKE_TYPES.SPORTS;
			Install_Animations_CBR();
			break;
		
		case "bike10":
			_basicBikeTypes = BASIC_BIKE_TYPES.SPORTS;
			Install_Animations_NINJA();
			break;
		
		case "bike11":
			_basicBikeTypes = BASIC_BIKE_TYPES.SPORTS;
			Install_Animations_VMAX();
			break;
		}
	}
}
