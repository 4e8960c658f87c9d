/*
 * Drives one computer-controlled rider and bike through a drag race: it picks and spawns a bike
 * and rider, loads their stats, runs a per-frame state machine and moves itself forward along z.
 * Awake fills the texture path tables and creates the parameter object; Start then loads the bike,
 * copies stats from either the human player's JohnPlayer singleton (quick mode) or an XML-backed
 * AiPlayerParameters (career mode), and builds the RPM, shift and speed helpers. Each running
 * frame, update advances _gameState through idle, prelaunch, launch, racing and finish. The racing
 * states turn RPM into speed and shift gears on their own.
 */
using UnityEngine;
using System.Xml;
using System;
public class AiPlayer : MonoBehaviour
{
    /// <summary>
    /// Points at the first AiPlayer to run Awake; later instances leave it unchanged.
    /// </summary>
    public static AiPlayer aiPlayer;

    private Transform mytransform;

    [SerializeField]
    public GameObject _prefabPlayer;

    /// <summary>
    /// Step of the pre-race idle sequence that Animation_state_update walks through; Start sets it
    /// to IDLE1.
    /// </summary>
    public ANIMATIONSTATES _animationState;
    /// <summary>
    /// Last state Animations_Calls applied, used to skip repeat crossfades. It starts at the enum
    /// default PRELAUNCH, so a PRELAUNCH request made before any other state returns early.
    /// </summary>
    public ANIMATIONSTATES current;

    /// <summary>
    /// Race phase read by update; its default value ANIMATION is the first phase run.
    /// </summary>
    public GAMESTATES _gameState;
    /// <summary>
    /// Set by get_basic_bike_Type from the bike XML; only SPORTS and RAJPUTANA are ever assigned
    /// here.
    /// </summary>
    public BASIC_BIKE_TYPES _basicBikeTypes;

    public enum ANIMATIONSTATES
    {
        PRELAUNCH,
        BURNOUT,
        ACCELERATION,
        DEACCELERATION,
        STARTJERK,
        HALFWHEELIE,
        FULLWHEELIE,
        GEARSHIFT,
        NITRO,
        WIN,
        LOSE,
        IDLE1,
        IDLE2,
        STARTIDLE,
        STOPPIE
    };

    public enum GAMESTATES
    {
        ANIMATION,
        IDLE,
        PRELAUNCH,
        ONLAUNCH,
        ONGAME,
        GEARSHIFT,
        NITRO,
        WINLINE,
        ENDRACE,
        FADEOUT,
        GAMEOVERSTATES
    }

    public enum BASIC_BIKE_TYPES
    {
        SPORTS,
        CHOPPER,
        RAJPUTANA
    }

    /// <summary>
    /// Bike clip names, played on _bike. The Install_Animations_* methods fill them, and any field
    /// a method skips keeps its previous value, which is null if nothing set it.
    /// </summary>
    string _Acceleration;
    string _Burnout;
    string _GearShift;
    string _HalfWheelie;
    string _IdleV01;
    string _IdleV02;
    string _Loose;
    string _Prelaunch;
    string _StartIdle;
    string _StartJerk;
    string _Stoppie;
    string _Wheelie;
    string _removeWin;
    string _blendStart;
    string _deAcceleration;
    string _nitro;

    /// <summary>
    /// Rider clip names, paired by position with the bike clip names above and played on the
    /// spawned rider.
    /// </summary>
    string _aAcceleration;
    string _aBurnout;
    string _aGearShift;
    string _aHalfWheelie;
    string _aIdleV01;
    string _aIdleV02;
    string _aLoose;
    string _aPrelaunch;
    string _aStartIdle;
    string _aStartJerk;
    string _aStoppie;
    string _aWheelie;
    string _aremoveWin;
    string _ablendStart;
    string _adeAcceleration;
    string _anitro;

    /// <summary>
    /// Spawned bike instance, created by loadprefab before the rider is spawned, so
    /// Instantiate_objects can rename it.
    /// </summary>
    public GameObject _bike;

    //private reference
    private GameObject _Ai;
    //========================================================
    // public static variables of player to be used by other scripts
    //========================================================

    //Bike Statistics

    public float _weight;
    /// <summary>
    /// Career mode divides this by 1000 after copying it; quick mode keeps the copied value as is.
    /// </summary>
    public float _grip;
    public float _wheelDiameter;
    /// <summary>
    /// Indexed by gear number 1 to 6 in the speed and shift code, so seven slots are needed.
    /// </summary>
    public float[] _gearRatio = new float[7];
    public float _manualAcceleration;
    public float _manualDeacceleration;
    public float _autoAcceleration;
    public float _autoDeacceleration;
    public float _rpmLimit;
    public float _rpmPeak;
    public float _frontSprocket;
    public float _rearSprocket;
    public float _overHeatRPM;

    //Game Specific parameters

    public float _earlyChangeRate;
    public float _goodChangeRate;
    public float _perfectChangeRate;
    public float _lateChangeRate;

    //Run time variables

    public float _rpm;
    /// <summary>
    /// Rear over front sprocket teeth, for example 42 / 14 = 3.
    /// </summary>
    public float _sprocketRatio;
    /// <summary>
    /// RPM targets per gear: speed_calculation reads slot _Gear and the shifter aims at slot _Gear
    /// + 1.
    /// </summary>
    public float[] _greenZone = new float[7];
    /// <summary>
    /// Passed to Shift_Checker.Checker as the zone width when grading a launch or shift.
    /// </summary>
    public float _greenZoneLength;

    //game specific
    public float _winprize;

    //========================================================
    // static variable to be shared with other enemy objects
    //========================================================
    //Run time variables

    public static int _Gear;
    /// <summary>
    /// Static, so every AiPlayer instance shares one gear and one speed, and each instance's Start
    /// resets both to zero.
    /// </summary>
    public static float _BikeSpeed;

    //========================================================
    //      private script reference variables
    //========================================================

    RPM_Calculation _RPM;
    /// <summary>
    /// Built in Start with _rpmPeak, so the install_* parameter step has to run before it.
    /// </summary>
    Shift_Checker _shiftChecker;
    SPEED _speed;

    /// <summary>
    /// Career-mode source of bike stats, filled by read_xml in Start.
    /// </summary>
    public AiPlayerParameters _aip;

    //========================================================
    //      private local variables
    //========================================================

    bool GearShift;
    /// <summary>
    /// True from a gear change until Auto_Deacceleration reports the RPM drop finished. While it is
    /// true, no further shift happens and auto acceleration pauses from second gear up.
    /// </summary>
    bool _rpmDrop;
    float speed;
    /// <summary>
    /// Never decreases during a race, so it only ratchets _BikeSpeed upward.
    /// </summary>
    float peakSpeed = 0.0f;
    bool _finishStatsRegistered;
    bool _timeTo100Registered;
    /// <summary>
    /// Speed, race time and 0-to-100 time are captured by winline_state_update and
    /// onGame_state_update.
    /// </summary>
    public float _maxSpeed = 0;
    public float _timer = 0;
    public float _timeToSpeed100 = 0;
    //========================================================

    Vector3 _rateofchange;

    /// <summary>
    /// Ten rider texture paths filled by loadTexture and read by the single-argument
    /// get_texture_path.
    /// </summary>
    string[] ai_Textures = new string[10];
    /// <summary>
    /// Body texture paths by family; get_texture_path's min and max bounds must stay inside these
    /// sizes (5, 4 and 5).
    /// </summary>
    string[] raj = new string[5];
    string[] Ninja = new string[4];
    string[] sport = new string[5];
    string vmax;

    /// <summary>
    /// Career bike number, copied from _aip._bikeType and turned into the "bikeN" name.
    /// </summary>
    int _bike_number;


    /// <summary>
    /// Taken from children of _bike in Start and spun every frame in update.
    /// </summary>
    WheelsRotation frontwheel;
    WheelsRotation1 backwheel;

    /// <summary>
    /// Runs before any Start, so the texture tables and _aip exist by the time Start loads the bike
    /// and rider.
    /// </summary>
    void Awake()
    {
        if (aiPlayer == null)
            aiPlayer = this;
        // Created by type name, so the cast yields null if no ScriptableObject class is called
        // AiPlayerParameters.
        _aip = ScriptableObject.CreateInstance("AiPlayerParameters") as AiPlayerParameters;
        // Default prize only; both install_* methods overwrite it (100 in quick mode, the XML
        // prize in career mode).
        _winprize = 400;

        // Must come before Start, because loadprefab and Instantiate_objects index the arrays
        // filled here.
        loadTexture();
    }

    void Start()
    {
        // Cached before the mode switch, because Instantiate_objects parents the rider to
        // mytransform.
        mytransform = transform;

        // Clears the shared static gear and speed left over from any earlier race.
        _Gear = 0;
        _BikeSpeed = 0;

        //read from xml and adjust the parameters accordingly
        switch (IGameInfo.igameInfo._gamemode)
        {
            // Quick mode loads the bike first, then the parameters copied from JohnPlayer, then
            // the rider.
            case IGameInfo.GAMEMODE.QUICK:
                load_bikes_Quick();
                install_quickrace_parameters();
                Instantiate_objects(_prefabPlayer);
                break;
            // Career mode reads the stage and race keys stored in PlayerPrefs, takes the bike
            // number from that XML, and spawns the rider before installing parameters.
            case IGameInfo.GAMEMODE.CAREER:
                _aip.read_xml(PlayerPrefs.GetString("stageNum"), PlayerPrefs.GetString("raceNum"));
                _bike_number = _aip._bikeType;
                load_bikes_career(_bike_number);
                Instantiate_objects(_prefabPlayer);
                install_careerrace_parameters();
                break;
        }
        // Starts the idle sequence that Animation_state_update plays while _gameState is
        // ANIMATION.
        _animationState = ANIMATIONSTATES.IDLE1;

        // Needs _bike, so it has to follow the mode switch that spawns the bike.
        frontwheel = _bike.GetComponentInChildren<WheelsRotation>();
        backwheel = _bike.GetComponentInChildren<WheelsRotation1>();

        _RPM = new RPM_Calculation();
        // Needs _rpmPeak, which install_*_parameters fills, so this ordering must stay.
        _shiftChecker = new Shift_Checker(_rpmPeak);
        _speed = new SPEED();

        _shiftChecker.change_rates(_earlyChangeRate, _goodChangeRate, _perfectChangeRate, _lateChangeRate);
        // Since current starts as PRELAUNCH, this call always crossfades the acceleration clips
        // once at start.
        Animations_Calls(ANIMATIONSTATES.ACCELERATION);
    }

    /// <summary>
    /// Only RUNNING advances the AI, and PAUSE skips update entirely, so movement and wheel spin
    /// freeze as well.
    /// </summary>
    void Update()
    {
        // Any play state without a case also leaves the AI untouched for that frame.
        switch (IGameManager.igameManager._gamePlayState)
        {
            case IGameManager.GAMEPLAYSTATE.RUNNING:
                update();
                break;

            case IGameManager.GAMEPLAYSTATE.PAUSE:
                break;
        }
    }

    /// <summary>
    /// Crossfades the bike and rider clips for a state and records it in current, so calling this
    /// every frame only starts each clip once. Some states only record the state, and BURNOUT and
    /// NITRO do neither. Repeat calls with those two states therefore pass the guard each time, but
    /// nothing plays.
    /// </summary>
    void Animations_Calls(ANIMATIONSTATES state)
    {
        // Same-state requests return here, which lets per-frame callers run this without
        // restarting the crossfade.
        if (current == state)
            return;

        switch (state)
        {
            case ANIMATIONSTATES.PRELAUNCH:
                {
                    Animation_Crossfade(_Prelaunch, _aPrelaunch);
                    current = state;
                }
                break;
            // Leaves current unchanged, so the guard never stops a repeated BURNOUT request.
            case ANIMATIONSTATES.BURNOUT:
                {
                }
                break;
            case ANIMATIONSTATES.ACCELERATION:
                {
                    Animation_Crossfade(_Acceleration, _aAcceleration);
                    current = state;
                }
                break;
            // These states only update current and play no clip.
            case ANIMATIONSTATES.DEACCELERATION:
                {
                    current = state;
                }
                break;
            case ANIMATIONSTATES.STARTJERK:
                {
                    Animation_Crossfade(_StartJerk, _aStartJerk);
                    current = state;
                }
                break;
            case ANIMATIONSTATES.HALFWHEELIE:
                {
                    Animation_Crossfade(_HalfWheelie, _aHalfWheelie);
                    current = state;
                }
                break;
            case ANIMATIONSTATES.FULLWHEELIE:
                {
                    Animation_Crossfade(_Wheelie, _aWheelie);
                    current = state;
                }
                break;
            case ANIMATIONSTATES.GEARSHIFT:
                {
                    Animation_Crossfade(_GearShift, _aGearShift);
                    current = state;
                }
                break;
            case ANIMATIONSTATES.WIN:
                {
                    current = state;
                }
                break;
            case ANIMATIONSTATES.LOSE:
                {
                    Animation_Crossfade(_Loose, _aLoose);
                    current = state;
                }
                break;
            case ANIMATIONSTATES.IDLE1:
                {
                    Animation_Crossfade(_IdleV01, _aIdleV01);
                    current = state;
                }
                break;
            case ANIMATIONSTATES.IDLE2:
                {
                    Animation_Crossfade(_IdleV02, _aIdleV02);
                    current = state;
                }
                break;

            case ANIMATIONSTATES.STARTIDLE:
                {
                    current = state;
                }
                break;
            case ANIMATIONSTATES.STOPPIE:
                {
                    current = state;
                }
                break;
        }
    }

    /// <summary>
    /// Copies career stats from _aip, then derives the values the race code uses. Example with
    /// rpmPeak 9000 and rpmLimit 11000: green zones come out as 9000, 10000, 9300, 8600, 9800,
    /// 10700 and 10400 for slots 0 to 6.
    /// </summary>
    void install_careerrace_parameters()
    {
        _weight = _aip._weight;
        _grip = _aip._grip;
        _wheelDiameter = _aip._wheelDiameter;
        _gearRatio[0] = _aip._gearRatio0;
        _gearRatio[1] = _aip._gearRatio1;
        _gearRatio[2] = _aip._gearRatio2;
        _gearRatio[3] = _aip._gearRatio3;
        _gearRatio[4] = _aip._gearRatio4;
        _gearRatio[5] = _aip._gearRatio5;
        _gearRatio[6] = _aip._gearRatio6;
        _manualAcceleration = _aip._manualAcceleration;
        _manualDeacceleration = _aip._manualDeacceleration;
        _autoAcceleration = _aip._autoAcceleration;
        _autoDeacceleration = _aip._autoDeacceleration;
        _rpmLimit = _aip._rpmLimit;
        _rpmPeak = _aip._rpmPeak;
        _frontSprocket = _aip._frontSprocket;
        _rearSprocket = _aip._rearSprocket;
        _overHeatRPM = _aip._overHeatRPM;
        _earlyChangeRate = _aip._earlyChangeRate;
        _goodChangeRate = _aip._goodChangeRate;
        _perfectChangeRate = _aip._perfectChangeRate;
        _lateChangeRate = _aip._lateChangeRate;
        _winprize = _aip._racePrize;
        _greenZoneLength = 500;
        _rpm = 1000;

        // Scales the XML grip value down by 1000; the quick-mode copy skips this.
        _grip = _grip / 1000.0f;
        // For example, a 42-tooth rear and 14-tooth front sprocket give a ratio of 3.
        _sprocketRatio = _rearSprocket / _frontSprocket;
        // Heavier bikes accelerate more slowly: weight 180 takes 1.8 off the auto acceleration.
        _autoAcceleration = _autoAcceleration - (_weight / 100);

        // Slot 1 sits midway between peak and limit, and each later slot steps from the previous
        // one by a fixed offset.
        _greenZone[0] = _rpmPeak;
        _greenZone[1] = (_rpmLimit + _rpmPeak) * 0.5f;
        _greenZone[2] = _greenZone[1] - 700;
        _greenZone[3] = _greenZone[2] - 700;
        _greenZone[4] = _greenZone[3] + 1200;
        _greenZone[5] = _greenZone[4] + 900;
        _greenZone[6] = _greenZone[5] - 300;
    }

    /// <summary>
    /// Mirrors the human player's bike stats from JohnPlayer, so in quick mode both bikes share the
    /// same numbers. The same derived values as in career mode are then computed.
    /// </summary>
    void install_quickrace_parameters()
    {
        _weight = JohnPlayer.johnPlayer._weight;
        _grip = JohnPlayer.johnPlayer._grip;
        _wheelDiameter = JohnPlayer.johnPlayer._wheelDiameter;
        _gearRatio[0] = JohnPlayer.johnPlayer._gearRatio[0];
        _gearRatio[1] = JohnPlayer.johnPlayer._gearRatio[1];
        _gearRatio[2] = JohnPlayer.johnPlayer._gearRatio[2];
        _gearRatio[3] = JohnPlayer.johnPlayer._gearRatio[3];
        _gearRatio[4] = JohnPlayer.johnPlayer._gearRatio[4];
        _gearRatio[5] = JohnPlayer.johnPlayer._gearRatio[5];
        _gearRatio[6] = JohnPlayer.johnPlayer._gearRatio[6];
        _manualAcceleration = JohnPlayer.johnPlayer._manualAcceleration;
        _manualDeacceleration = JohnPlayer.johnPlayer._manualDeacceleration;
        _autoAcceleration = JohnPlayer.johnPlayer._autoAcceleration;
        _autoDeacceleration = JohnPlayer.johnPlayer._autoDeacceleration;
        _rpmLimit = JohnPlayer.johnPlayer._rpmLimit;
        _rpmPeak = JohnPlayer.johnPlayer._rpmPeak;
        _frontSprocket = JohnPlayer.johnPlayer._frontSprocket;
        _rearSprocket = JohnPlayer.johnPlayer._rearSprocket;
        _overHeatRPM = JohnPlayer.johnPlayer._overHeatRPM;
        _earlyChangeRate = JohnPlayer.johnPlayer._earlyChangeRate;
        _goodChangeRate = JohnPlayer.johnPlayer._goodChangeRate;
        _perfectChangeRate = JohnPlayer.johnPlayer._perfectChangeRate;
        _lateChangeRate = JohnPlayer.johnPlayer._lateChangeRate;
        // The quick race prize is fixed rather than read from data.
        _winprize = 100;
        _greenZoneLength = 500;
        _rpm = 1000;

        // Same derivation as career mode: rear over front sprocket, then weight / 100 taken off
        // auto acceleration.
        _sprocketRatio = _rearSprocket / _frontSprocket;
        _autoAcceleration = _autoAcceleration - (_weight / 100);

        _greenZone[0] = _rpmPeak;
        _greenZone[1] = (_rpmLimit + _rpmPeak) * 0.5f;
        _greenZone[2] = _greenZone[1] - 700;
        _greenZone[3] = _greenZone[2] - 700;
        _greenZone[4] = _greenZone[3] + 1200;
        _greenZone[5] = _greenZone[4] + 900;
        _greenZone[6] = _greenZone[5] - 300;
    }

    /// <summary>
    /// Returns a rider texture path and keeps the choice in the given PlayerPrefs key. On a first
    /// run the key is empty, so it picks a new texture and stores it. With REPLAY at 0 it picks
    /// again and stores the new path; with REPLAY at 1 it reuses the stored path. Any other REPLAY
    /// value returns the unsaved pick from the first line.
    /// </summary>
    string get_texture_path(string playerpref)
    {
        // Integer Random.Range excludes the upper bound, so this picks an index from 0 to 9.
        string txt_path = ai_Textures[UnityEngine.Random.Range(0, 10)];
        if (PlayerPrefs.GetString(playerpref) == string.Empty)
        {
            txt_path = ai_Textures[UnityEngine.Random.Range(0, 10)];
            PlayerPrefs.SetString(playerpref, txt_path);
        }
        else
        {
            // REPLAY 1 keeps the same look as the previous race.
            switch (PlayerPrefs.GetInt("REPLAY"))
            {
                case 0: //randomize
                    txt_path = ai_Textures[UnityEngine.Random.Range(0, 10)];
                    PlayerPrefs.SetString(playerpref, txt_path);
                    break;
                case 1: //not randomize
                    txt_path = PlayerPrefs.GetString(playerpref);
                    break;
            }
        }

        return txt_path;
    }

    /// <summary>
    /// Spawns the rider prefab at this object's position and parents it here, so the rider moves
    /// with the AI. It then textures the body and helmet, each from its own PlayerPrefs key.
    /// </summary>
    void Instantiate_objects(GameObject player)
    {
        // Uses the _prefabPlayer field for the spawn.
        _Ai = Instantiate(_prefabPlayer, transform.position, Quaternion.identity) as GameObject;
        _Ai.transform.parent = mytransform;

        // FindChild returns null for a missing child, so a prefab without Root_J throws here.
        _Ai.transform.FindChild("Root_J").renderer.material.mainTexture = Resources.Load(get_texture_path("AI_TEXTURE")) as Texture;
        // Walks the bone chain by exact names down to the helmet mesh; renaming any bone in the
        // prefab breaks this lookup.
        GameObject helmet = _Ai.transform.Find("Root_J").transform.FindChild("Spline_01_J").transform.FindChild("Spline_02_J").transform.FindChild("Chest_J").transform.FindChild("Neck_J").transform.FindChild("Helmet_base_wear1").gameObject;
        helmet.renderer.material.mainTexture = Resources.Load(get_texture_path("AI_HELEMET")) as Texture;
        // Needs _bike already spawned, which both Start branches ensure.
        _bike.name = "Ai_bike";
        _Ai.name = "Ai_character";
    }

    /// <summary>
    /// Per-frame step while the game runs. It first forces WINLINE once this object passes the win
    /// line's z, unless the race has already ended, and then runs the current state's handler.
    /// After that it moves forward and spins the wheels by the shared _BikeSpeed, whatever the
    /// state.
    /// </summary>
    void update()
    {
        //after reaching winning line 
        if (mytransform.position.z >= IGameManager.igameManager._winLine.transform.position.z && _gameState != GAMESTATES.ENDRACE)
            _gameState = GAMESTATES.WINLINE;

        // ENDRACE, FADEOUT and GAMEOVERSTATES do nothing, but the movement below still runs.
        switch (_gameState)
        {
            case GAMESTATES.ANIMATION:
                Animation_state_update();
                break;

            case GAMESTATES.IDLE:
                Idle_state_update();
                break;

            case GAMESTATES.PRELAUNCH:
                prelaunch_state_update();
                break;

            case GAMESTATES.ONLAUNCH:
                onlaunch_state_update();
                break;

            case GAMESTATES.ONGAME:
                onGame_state_update();
                break;

            case GAMESTATES.WINLINE:
                winline_state_update();
                break;
            case GAMESTATES.ENDRACE:
                break;

            case GAMESTATES.FADEOUT:
                break;

            case GAMESTATES.GAMEOVERSTATES:
                break;
        }
        // Distance per frame is speed / 60 × deltaTime × 100: at 120 speed and a 0.02 s frame that
        // is 2 × 0.02 × 100 = 4 units along z.
        _rateofchange = Vector3.forward * (_BikeSpeed / 60) * Time.deltaTime * 100;

        // The angle depends only on speed; at speed 100 it is 157 each frame, added to both
        // wheels.
        float _wheelrotation = _BikeSpeed * 3.14f * 0.5f;

        frontwheel.transform.RotateAroundLocal(Vector3.right, _wheelrotation);
        backwheel.transform.RotateAroundLocal(Vector3.right, _wheelrotation);

        // Added after the state handlers, so this frame's speed change moves the bike in the same
        // frame.
        mytransform.position += _rateofchange;
    }

    /// <summary>
    /// Plays the first rider idle clip until it stops, then the second, then switches to STARTIDLE,
    /// which has no case here. The AI then waits until JohnPlayer enters IDLE, whatever step the
    /// sequence is on.
    /// </summary>
    void Animation_state_update()
    {
        // Animations_Calls is called every frame, but its current guard keeps each clip from
        // restarting.
        switch (_animationState)
        {
            case ANIMATIONSTATES.IDLE1:
                Animations_Calls(ANIMATIONSTATES.IDLE1);

                if (!_Ai.animation.IsPlaying(_aIdleV01))
                    _animationState = ANIMATIONSTATES.IDLE2;
                break;
            case ANIMATIONSTATES.IDLE2:
                Animations_Calls(ANIMATIONSTATES.IDLE2);

                if (!_Ai.animation.IsPlaying(_aIdleV02))
                    _animationState = ANIMATIONSTATES.STARTIDLE;
                break;
        }

        if (JohnPlayer.johnPlayer._gameState == JohnPlayer.GAMESTATES.IDLE) //game state depend on john player state
            _gameState = GAMESTATES.IDLE;
    }

    /// <summary>
    /// Holds the acceleration clips until JohnPlayer reaches PRELAUNCH.
    /// </summary>
    void Idle_state_update()
    {
        Animations_Calls(ANIMATIONSTATES.ACCELERATION);

        if (JohnPlayer.johnPlayer._gameState == JohnPlayer.GAMESTATES.PRELAUNCH)
            _gameState = GAMESTATES.PRELAUNCH;
    }

    /// <summary>
    /// Revs the engine on the manual RPM each frame, rolling a launch quality every frame. The
    /// flags left by the last frame before RACESTART decide the launch.
    /// </summary>
    void prelaunch_state_update()
    {
        // Integer Random.Range excludes 3, so each frame is case 1 or 2 with equal chance.
        switch (UnityEngine.Random.Range(1, 3))
        {
            case 1:
                _shiftChecker.perfect_launch = true;
                _shiftChecker.Good_launch = false;
                // A perfect launch aims 250 below the peak RPM; the good launch below aims at the
                // peak itself.
                _RPM.Manual_Acceleration(_manualAcceleration, _rpmLimit, _rpmPeak - 250);
                break;

            case 2:
                _shiftChecker.Good_launch = true;
                _shiftChecker.perfect_launch = false;
                _RPM.Manual_Acceleration(_manualAcceleration, _rpmLimit, _rpmPeak);
                break;

            case 3:
                _RPM.Manual_Acceleration(_manualAcceleration, _rpmLimit, _rpmPeak + 250);
                break;
        }

        // Switches to launch on the manager's race start, so the rev target from this frame is the
        // one the launch uses.
        if (IGameManager.igameManager._gameState == IGameManager.GAMESTATES.RACESTART)
            _gameState = GAMESTATES.ONLAUNCH;
    }

    /// <summary>
    /// Runs for a single frame, because it moves straight to ONGAME. It puts the bike in first gear
    /// and grades the launch against green zone 0 (the peak RPM). It then picks a full or half
    /// wheelie and sets the first speed.
    /// </summary>
    void onlaunch_state_update()
    {
        _Gear = 1;
        _gameState = GAMESTATES.ONGAME;
        // Checker returns the new auto acceleration, so the launch grade changes how quickly RPM
        // climbs for the rest of the race.
        _autoAcceleration = _shiftChecker.Checker(_RPM.Manual_RPM, _greenZone[_Gear - 1], _autoAcceleration, _greenZoneLength);
        GearShift = true;

        // Follows the launch flag rolled in prelaunch_state_update.
        if ((_shiftChecker.perfect_launch))
        {
            Animations_Calls(ANIMATIONSTATES.FULLWHEELIE);
        }
        else
            Animations_Calls(ANIMATIONSTATES.HALFWHEELIE);

        // Uses gear 1's ratio and green zone 1 with the auto RPM.
        if (_Gear > 0)
            speed = _speed.speed_calculation(_RPM.Auto_RPM, _wheelDiameter, _gearRatio[_Gear], _sprocketRatio, _greenZone[_Gear], _rpmLimit, _autoAcceleration, _grip);

        // A Lerp factor of 1 returns speed exactly, so _BikeSpeed jumps straight to the computed
        // launch speed.
        _BikeSpeed = Mathf.Lerp(_BikeSpeed, speed, 1f);
    }
    /// <summary>
    /// Per-frame racing step. It records the 0-to-100 time, lets the shifter change gear and then
    /// updates the displayed RPM. Next it handles the post-shift RPM drop or keeps accelerating,
    /// turns RPM into speed and eases _BikeSpeed toward the best speed so far.
    /// </summary>
    void onGame_state_update()
    {
        // _timeTo100Registered makes sure the time to 100 is stored only on the first frame the speed
        // reaches 100.
        if (_BikeSpeed >= 100 && !_timeTo100Registered)
        {
            _timeToSpeed100 = Timer._timer.seconds;
            _timeTo100Registered = true;
        }

        // The shifter reads _greenZone[_Gear + 1], so stopping at gear 6 keeps that index within
        // the seven slots.
        if (_Gear < 6)
            artificial_shifter();

        // Re-armed every frame, so after a shift the real block on another shift is _rpmDrop.
        GearShift = true;

        //RPM Calculation with Drop effect

        if (_Gear == 1 && _RPM.Manual_RPM > _RPM.Auto_RPM)
            _rpm = _RPM.Manual_Deacceleration(_manualDeacceleration);

        else if (_Gear > 1 || _RPM.Manual_RPM <= _RPM.Auto_RPM)
            _rpm = _RPM.Auto_RPM;

        // Auto_Deacceleration returns whether the drop is still going; once it returns false,
        // acceleration below resumes.
        if (_rpmDrop)
            _rpmDrop = _RPM.Auto_Deacceleration(_autoDeacceleration);

        // First gear keeps accelerating even during a drop.
        if (!_rpmDrop || _Gear == 1)
            _RPM.Auto_Acceleration(_autoAcceleration, _rpmLimit, _greenZone[_Gear], _overHeatRPM);

        //Speed Calculation

        if (_Gear > 0)
            speed = _speed.speed_calculation(_RPM.Auto_RPM, _wheelDiameter, _gearRatio[_Gear], _sprocketRatio, _greenZone[_Gear], _rpmLimit, _autoAcceleration, _grip);

        // peakSpeed holds the highest speed reached so far, so the smoothed bike speed never eases
        // back down during an RPM drop after a shift.
        if (speed > peakSpeed)
            peakSpeed = speed;

        // Closes a share of the gap each frame: with a 0.02 s frame the factor is 0.06, so 6% of
        // the remaining gap to peakSpeed.
        _BikeSpeed = Mathf.Lerp(_BikeSpeed, peakSpeed, Time.deltaTime * 3f);
        // These literals are the half-wheelie and wheelie rider clips of the NINJA, VMAX and CBR
        // sets. When both play at once, as during the crossfade from one to the other, the rider
        // returns to acceleration.
        if (_Ai.animation.IsPlaying("C_B1_A04") && _Ai.animation.IsPlaying("C_B1_A13"))
            Animations_Calls(ANIMATIONSTATES.ACCELERATION);
    }

    /// <summary>
    /// Decides gear changes with no input. Only when shifting is armed and no RPM drop is running
    /// does it check three rules in order. If JohnPlayer is level or ahead, it shifts only inside a
    /// narrow window at the next green zone. If the AI leads, it shifts at or above that zone.
    /// Otherwise it is forced to shift near the RPM limit.
    /// </summary>
    void artificial_shifter()
    {
        // Turns the two flags into 1 (may shift) or 0 (skip).
        switch (GearShift && !_rpmDrop ? 1 : 0)
        {
            case 1:
                // _rpm still holds last frame's value, since onGame_state_update refreshes it
                // after this call. Example: in gear 1 with green zone 2 at 9300 and auto
                // acceleration 50, the shift happens only between 9300 and 9350 RPM.
                if ((JohnPlayer.johnPlayer.transform.position.z >= mytransform.position.z) && (_rpm >= _greenZone[_Gear + 1]) && (_rpm <= (_greenZone[_Gear + 1] + (_autoAcceleration))))
                {
                    // Each shift does the same four steps: raise the gear, drop RPM by the old and
                    // new ratios, re-grade auto acceleration against the green zone at the old
                    // gear number, and block further shifts until the drop ends.
                    _Gear++;
                    _RPM.RPM_Drop(_gearRatio[_Gear - 1], _gearRatio[_Gear], _sprocketRatio, _RPM.Auto_RPM);
                    _autoAcceleration = _shiftChecker.Checker(_RPM.Auto_RPM, _greenZone[_Gear - 1], _autoAcceleration, _greenZoneLength);
                    _rpmDrop = true;
                    GearShift = false;
                }

                else if ((JohnPlayer.johnPlayer.transform.position.z < mytransform.position.z) && (_rpm >= _greenZone[_Gear + 1]))
                {
                    // When the AI is ahead of JohnPlayer, there is no upper bound on the RPM.
                    _Gear++;
                    _RPM.RPM_Drop(_gearRatio[_Gear - 1], _gearRatio[_Gear], _sprocketRatio, _RPM.Auto_RPM);
                    _autoAcceleration = _shiftChecker.Checker(_RPM.Auto_RPM, _greenZone[_Gear - 1], _autoAcceleration, _greenZoneLength);
                    _rpmDrop = true;
                    GearShift = false;
                }

                else if (_rpm > (_rpmLimit - 100))
                {
                    // Fallback 100 below the limit, so a missed window still shifts before
                    // reaching the limit.
                    _Gear++;
                    _RPM.RPM_Drop(_gearRatio[_Gear - 1], _gearRatio[_Gear], _sprocketRatio, _RPM.Auto_RPM);
                    _autoAcceleration = _shiftChecker.Checker(_RPM.Auto_RPM, _greenZone[_Gear - 1], _autoAcceleration, _greenZoneLength);
                    _rpmDrop = true;
                    GearShift = false;
                }
                break;
            case 0:
                break;
        }
    }

    /// <summary>
    /// Records finish stats on the first call, plays the lose clip if the race was lost, then eases
    /// RPM back toward 1000 and speed toward zero. The race ends once speed is small enough.
    /// </summary>
    void winline_state_update()
    {
        //this is called once
        if (!_finishStatsRegistered)
        {
            _maxSpeed = _BikeSpeed;
            _timer = Timer._timer.seconds;
            _finishStatsRegistered = true;
        }
        // Nothing plays for a win here; WIN in Animations_Calls only records the state.
        if (IGameManager.igameManager._raceResult == IGameManager.RACERESULT.LOSE)
            Animations_Calls(ANIMATIONSTATES.LOSE);

        // Factor deltaTime × 4: at a 0.02 s frame each call closes 8% of the gap.
        _rpm = Mathf.Lerp(_rpm, 1000, Time.deltaTime * 4f);
        _BikeSpeed = Mathf.Lerp(_BikeSpeed, 0, Time.deltaTime * 4f);

        // Lerp never reaches zero exactly, so the cutoff is one frame's deltaTime: at 0.016 s,
        // speed 0.016 or below ends the race. After that, update stops forcing WINLINE.
        if (_BikeSpeed <= Time.deltaTime)
            _gameState = AiPlayer.GAMESTATES.ENDRACE;
    }

    /// <summary>
    /// Crosses the bike clip on _bike and the rider clip on the spawned rider together, so the two
    /// stay in step.
    /// </summary>
    void Animation_Crossfade(string bike, string player)
    {
        _bike.animation.CrossFade(bike);
        _Ai.animation.CrossFade(player);
    }

    /// <summary>
    /// Sets playback speed on both clips before crossfading. The indexer finds no state for a clip
    /// name missing on either object, so both names must exist.
    /// </summary>
    void Animation_Crossfade(string bike, string player, float speed)
    {
        _bike.animation[bike].speed = speed;
        _Ai.animation[player].speed = speed;
        _bike.animation.CrossFade(bike);
        _Ai.animation.CrossFade(player);
    }

    /// <summary>
    /// Clip names for the NINJA set, used by bikes 2, 5, 8 and 10. Rider acceleration and first
    /// idle share clip C_B1_A05 here.
    /// </summary>
    void Install_Animations_NINJA()
    {
        _Acceleration = "B_Accel";
        _GearShift = "B_GearShift";
        _HalfWheelie = "B_HalfWheelie";
        _IdleV01 = "B_IdleV01";
        _IdleV02 = "B_IdleV02";
        _Loose = "B_Loose";
        _StartIdle = "B_StartIdle";
        _StartJerk = "B_StartJerk";
        _Wheelie = "B_Wheelie";

        _aAcceleration = "C_B1_A05";
        _aGearShift = "C_B1_A03";
        _aHalfWheelie = "C_B1_A04";
        _aIdleV01 = "C_B1_A05";
        _aIdleV02 = "C_B1_A06";
        _aLoose = "C_B1_A01";
        _aStartIdle = "C_B1_A14";
        _aStartJerk = "C_B1_A02";
        _aWheelie = "C_B1_A13";
    }

    /// <summary>
    /// VMAX clips, used by bike 11; the rider side matches the CBR set.
    /// </summary>
    void Install_Animations_VMAX()
    {
        _Acceleration = "B_V_Acceleration";
        _GearShift = "B_V_GearShift";
        _HalfWheelie = "B_V_HalfWheelie";
        _IdleV01 = "B_V_Idle01";
        _IdleV02 = "B_V_Idle02";
        _Loose = "B_V_Loose";
        _StartIdle = "B_V_StartIdle";
        _StartJerk = "B_V_StartJerk";
        _Wheelie = "B_V_Wheelie";

        _aAcceleration = "C_B1_A01";
        _aGearShift = "C_B1_A03";
        _aHalfWheelie = "C_B1_A04";
        _aIdleV01 = "C_B1_A05";
        _aIdleV02 = "C_B1_A06";
        _aLoose = "C_B1_A01";
        _aStartIdle = "C_B1_A14";
        _aStartJerk = "C_B1_A02";
        _aWheelie = "C_B1_A13";
    }

    /// <summary>
    /// Short Rajputana set, used by bikes 3 and 6. Half wheelie, wheelie and loose reuse idle clips
    /// on the bike and shared rider clips.
    /// </summary>
    void Install_Animations_RAJPUTANA_SHORT()
    {
        _Acceleration = "B_RS_Acceleration";
        _GearShift = "B_RS_GearShift";
        _HalfWheelie = "B_RS_IdleV01";
        _IdleV01 = "B_RS_Idle01";
        _IdleV02 = "B_RS_Idle02";
        _Loose = "B_RS_Idle01";
        _StartIdle = "B_RS_StartIdle";
        _StartJerk = "B_RS_StartJerk";
        _Wheelie = "B_R_IdleV01";

        _aAcceleration = "AI_R_C_Acceleration";
        _aGearShift = "C_B2_A03";
        _aHalfWheelie = "AI_R_C_Acceleration";
        _aIdleV01 = "AI_R_C_prelaunch01";
        _aIdleV02 = "AI_R_C_StartIdle";
        _aLoose = "AI_R_C_Winning";
        _aStartIdle = "C_B2_A14";
        _aStartJerk = "C_B2_A02";
        _aWheelie = "AI_R_C_Acceleration";
    }
    /// <summary>
    /// Mid Rajputana set, used by bikes 1 and 4; the bike's wheelie states reuse its first idle
    /// clip.
    /// </summary>
    void Install_Animations_RAJPUTANA_MID()
    {
        _Acceleration = "B_R_Accel";
        _GearShift = "B_R_GearShift";
        _HalfWheelie = "B_R_IdleV01";
        _IdleV01 = "B_R_IdleV01";
        _IdleV02 = "B_R_IdleV02";
        _Loose = "B_R_IdleV01";
        _StartIdle = "B_R_StartIdle";
        _StartJerk = "B_R_StartJerk";
        _Wheelie = "B_R_IdleV01";

        _aAcceleration = "AI_R_C_Acceleration";
        _aGearShift = "C_B2_A03";
        _aHalfWheelie = "AI_R_C_Acceleration";
        _aIdleV01 = "AI_R_C_prelaunch01";
        _aIdleV02 = "AI_R_C_StartIdle";
        _aLoose = "AI_R_C_Winning";
        _aStartIdle = "C_B2_A14";
        _aStartJerk = "C_B2_A02";
        _aWheelie = "AI_R_C_Acceleration";
    }

    /// <summary>
    /// Long Rajputana set, used by bike 7. The wheelie clip B_R_IdleV01 is shared with the mid set
    /// rather than taken from the RL clips.
    /// </summary>
    void Install_Animations_RAJPUTANA_LONG()
    {
        _Acceleration = "B_RL_Acceleration";
        _GearShift = "B_RL_GearShift";
        _HalfWheelie = "B_RL_IdleV01";
        _IdleV01 = "B_RL_IdleV01";
        _IdleV02 = "B_RL_IdleV02";
        _Loose = "B_RL_IdleV01";
        _StartIdle = "B_RL_StartIdle";
        _StartJerk = "B_RL_StartJerk";
        _Wheelie = "B_RL_IdleV01";

        _aAcceleration = "AI_R_C_Acceleration";
        _aGearShift = "C_B2_A03";
        _aHalfWheelie = "AI_R_C_Acceleration";
        _aIdleV01 = "AI_R_C_prelaunch01";
        _aIdleV02 = "AI_R_C_StartIdle";
        _aLoose = "AI_R_C_Winning";
        _aStartIdle = "C_B2_A14";
        _aStartJerk = "C_B2_A02";
        _aWheelie = "AI_R_C_Acceleration";
    }

    /// <summary>
    /// CBR set, used by bike 9; bike-side names match the NINJA set.
    /// </summary>
    void Install_Animations_CBR()
    {
        _Acceleration = "B_Accel";
        _GearShift = "B_GearShift";
        _HalfWheelie = "B_HalfWheelie";
        _IdleV01 = "B_IdleV01";
        _IdleV02 = "B_IdleV02";
        _Loose = "B_Loose";
        _StartIdle = "B_StartIdle";
        _StartJerk = "B_StartJerk";
        _Wheelie = "B_Wheelie";

        _aAcceleration = "C_B1_A01";
        _aGearShift = "C_B1_A03";
        _aHalfWheelie = "C_B1_A04";
        _aIdleV01 = "C_B1_A05";
        _aIdleV02 = "C_B1_A06";
        _aLoose = "C_B1_A01";
        _aStartIdle = "C_B1_A14";
        _aStartJerk = "C_B1_A02";
        _aWheelie = "C_B1_A13";
    }

    /// <summary>
    /// Chooses the quick-race opponent bike from the human's bike level, stores the choice for
    /// replays, then loads its type, prefab, texture and clip names. An unlisted level keeps bike
    /// 1.
    /// </summary>
    void load_bikes_Quick()
    {
        int _bikeNumber = 1;
        string _bikeName = string.Empty;

        // GetInt returns 0 for an unset key, so a first run always picks a bike.
        if (PlayerPrefs.GetInt("BIKE_NUMBER") == 0)
        {
            switch (JohnPlayer.johnPlayer.jp._bikeLevel)
            {
                case 1:
                    // Upper bounds are exclusive: level 1 gives bike 1 or 2, and level 5 gives 9,
                    // 10 or 11.
                    _bikeNumber = UnityEngine.Random.Range(1, 3);
                    break;
                case 2:
                    _bikeNumber = UnityEngine.Random.Range(3, 5);
                    break;
                case 3:
                    _bikeNumber = UnityEngine.Random.Range(5, 7);
                    break;
                case 4:
                    _bikeNumber = UnityEngine.Random.Range(7, 9);
                    break;
                case 5:
                    _bikeNumber = UnityEngine.Random.Range(9, 12);
                    break;
            }
            PlayerPrefs.SetInt("BIKE_NUMBER", _bikeNumber);
        }
        else
        {
            // REPLAY 0 picks a new bike and REPLAY 1 races the stored one again; any other value
            // keeps bike 1.
            switch (PlayerPrefs.GetInt("REPLAY"))
            {
                case 0:
                    switch (JohnPlayer.johnPlayer.jp._bikeLevel)
                    {
                        case 1:
                            _bikeNumber = UnityEngine.Random.Range(1, 3);
                            break;
                        case 2:
                            _bikeNumber = UnityEngine.Random.Range(3, 5);
                            break;
                        case 3:
                            _bikeNumber = UnityEngine.Random.Range(5, 7);
                            break;
                        case 4:
                            _bikeNumber = UnityEngine.Random.Range(7, 9);
                            break;
                        case 5:
                            _bikeNumber = UnityEngine.Random.Range(9, 12);
                            break;
                    }
                    PlayerPrefs.SetInt("BIKE_NUMBER", _bikeNumber);
                    break;
                case 1:
                    _bikeNumber = PlayerPrefs.GetInt("BIKE_NUMBER");
                    break;
            }
        }

        // Bike numbers map to names "bike1" to "bike11", which key both the XML lookup and the
        // prefab path.
        _bikeName = "bike" + _bikeNumber;
        get_basic_bike_Type("bike" + _bikeNumber);
        // Quick mode loads from AI_Bikes, with a trailing B added, for example "AI_Bikes/bike4B".
        string path = "AI_Bikes/" + _bikeName + "B";
        loadprefab(path, _bikeName);

        //1 bike+player
        switch (_bikeName)
        {
            // Several bike numbers share a clip set, for example bikes 1 and 4 both use the mid
            // Rajputana clips.
            case "bike1":
                Install_Animations_RAJPUTANA_MID();
                break;
            case "bike2":
                Install_Animations_NINJA();
                break;
            case "bike3":
                Install_Animations_RAJPUTANA_SHORT();
                break;
            case "bike4":
                Install_Animations_RAJPUTANA_MID();
                break;
            case "bike5":
                Install_Animations_NINJA();
                break;
            case "bike6":
                Install_Animations_RAJPUTANA_SHORT();
                break;
            case "bike7":
                Install_Animations_RAJPUTANA_LONG();
                break;
            case "bike8":
                Install_Animations_NINJA();
                break;
            case "bike9":
                Install_Animations_CBR();
                break;
            case "bike10":
                Install_Animations_NINJA();
                break;
            case "bike11":
                Install_Animations_VMAX();
                break;
        }
    }

    /// <summary>
    /// Looks up the bike's node in the Bikes XML resource and sets _basicBikeTypes from its
    /// basictype attribute. The node and its basictype, biketype and level attributes must exist,
    /// and level must parse as an integer, or this throws.
    /// </summary>
    void get_basic_bike_Type(string bike_name)
    {
        // Parses the whole XML on each call; it is only called once per Start.
        TextAsset textXML = (TextAsset)Resources.Load("Xml/Bikes");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(textXML.text);

        // XPath with the bike name as child element, for example "Bikes/bike7".
        XmlNode node = xmlDoc.SelectSingleNode("Bikes/" + bike_name);
        string basic_type = node.Attributes.GetNamedItem("basictype").Value;
        string type = node.Attributes.GetNamedItem("biketype").Value;
        int level = int.Parse(node.Attributes.GetNamedItem("level").Value);
        // A basictype other than RAJPUTANA or SPORT leaves the previous value in place.
        switch (basic_type)
        {
            case "RAJPUTANA":
                _basicBikeTypes = BASIC_BIKE_TYPES.RAJPUTANA;
                break;
            case "SPORT":
                _basicBikeTypes = BASIC_BIKE_TYPES.SPORTS;
                break;
        }
    }

    /// <summary>
    /// Spawns the bike prefab at this position as a child, finds its body mesh and applies a body
    /// texture chosen by bike name.
    /// </summary>
    void loadprefab(string path, string bikename)
    {
        // Resources.Load returns null for a bad path, and then Instantiate cannot create the bike.
        _bike = Instantiate(Resources.Load(path), transform.position, Quaternion.identity) as GameObject;
        _bike.transform.parent = transform;
        GameObject body = null;
        // Bike 9's body sits directly under the root, while the other bikes nest it under "mesh".
        if (bikename != "bike9")
            body = _bike.transform.FindChild("mesh").transform.FindChild("body").gameObject;
        else if (bikename == "bike9")
            body = _bike.transform.FindChild("body").gameObject;

        // Rajputana bikes share the RAJ key and sport bikes the NINJA key, so bikes in one family
        // keep the same saved texture choice.
        switch (bikename)
        {
            case "bike1":
                // Range 0 to 5 exclusive covers raj indices 0 to 4.
                body.renderer.material.mainTexture = Resources.Load(get_texture_path("RAJ", raj, 0, 5)) as Texture;
                break;
            case "bike2":
                // Range 0 to 4 covers all four Ninja textures.
                body.renderer.material.mainTexture = Resources.Load(get_texture_path("NINJA", Ninja, 0, 4)) as Texture;
                break;
            case "bike3":
                body.renderer.material.mainTexture = Resources.Load(get_texture_path("RAJ", raj, 0, 5)) as Texture;
                break;
            case "bike4":
                body.renderer.material.mainTexture = Resources.Load(get_texture_path("RAJ", raj, 0, 5)) as Texture;
                break;
            case "bike5":
                body.renderer.material.mainTexture = Resources.Load(get_texture_path("NINJA", Ninja, 0, 4)) as Texture;
                break;
            case "bike6":
                body.renderer.material.mainTexture = Resources.Load(get_texture_path("RAJ", raj, 0, 5)) as Texture;
                break;
            case "bike7":
                body.renderer.material.mainTexture = Resources.Load(get_texture_path("RAJ", raj, 0, 5)) as Texture;
                break;
            case "bike8":
                body.renderer.material.mainTexture = Resources.Load(get_texture_path("NINJA", Ninja, 0, 4)) as Texture;
                break;
            // Bike 9 keeps the prefab's own texture.
            case "bike9":
                //ignore due to bone manipulation
                break;
            case "bike10":
                body.renderer.material.mainTexture = Resources.Load(get_texture_path("NINJA", Ninja, 0, 4)) as Texture;
                break;
            case "bike11":
                // Bike 11 always uses the single vmax path and saves no PlayerPrefs choice.
                body.renderer.material.mainTexture = Resources.Load(vmax) as Texture;
                break;
        }
    }

    /// <summary>
    /// Same pick-or-reuse logic as the rider overload, over a caller-given array and index range.
    /// max is exclusive and must not exceed the array length. For example, (0, 5) over raj picks
    /// index 0 to 4.
    /// </summary>
    string get_texture_path(string playerpref, string[] texture, int min, int max)
    {
        // This first pick survives only when REPLAY is neither 0 nor 1 and a stored value exists.
        string txt_path = texture[UnityEngine.Random.Range(min, max)];
        // An empty key means no earlier choice, so a fresh pick is stored.
        if (PlayerPrefs.GetString(playerpref) == string.Empty)
        {
            txt_path = texture[UnityEngine.Random.Range(min, max)];
            PlayerPrefs.SetString(playerpref, txt_path);
        }
        else
        {
            // REPLAY 1 reuses the stored path without checking that it belongs to this array.
            switch (PlayerPrefs.GetInt("REPLAY"))
            {
                case 0: //randomize
                    txt_path = texture[UnityEngine.Random.Range(min, max)];
                    PlayerPrefs.SetString(playerpref, txt_path);
                    break;
                case 1: //not randomize
                    txt_path = PlayerPrefs.GetString(playerpref);
                    break;
            }
        }

        return txt_path;
    }

    #region load all textures

    /// <summary>
    /// Fills every texture path table used by the loaders; Awake calls it before Start.
    /// </summary>
    void loadTexture()
    {
        Ninja[0] = "bikeTextures/sport/Ninja_NewTex_V1_1";
        Ninja[1] = "bikeTextures/sport/Ninja_NewTex_V2";
        Ninja[2] = "bikeTextures/sport/Ninja_NewTex_V3_1";
        Ninja[3] = "bikeTextures/sport/Ninja_NewTex_V4";

        sport[0] = "bikeTextures/sport/B_S_v01_A";
        sport[1] = "bikeTextures/sport/B_S_v04";
        sport[2] = "bikeTextures/sport/B_S_v05";
        sport[3] = "bikeTextures/sport/B_S_v06";
        sport[4] = "bikeTextures/sport/B_S_v07";

        // One fixed path; VMAX bikes have no texture variants.
        vmax = "bikeTextures/sport/VMAX 1";

        raj[0] = "bikeTextures/rajputana/B_R_v01";
        raj[1] = "bikeTextures/rajputana/B_R_v02";
        raj[2] = "bikeTextures/rajputana/B_R_v03";
        raj[3] = "bikeTextures/rajputana/B_R_v04";
        raj[4] = "bikeTextures/rajputana/B_R_v05";

        // Builds rider paths by concatenation: i = 0 gives "aiTextures/C_v01", and i = 9 gives
        // "aiTextures/C_v010", because "0" is part of the literal.
        for (int i = 0; i < 10; i++)
        {
            ai_Textures[i] = "aiTextures/C_v0" + (i + 1);
        }
    }

    #endregion

    /// <summary>
    /// Career counterpart of load_bikes_Quick with the bike number given. It loads from the IBikes
    /// folder and uses the same name-to-clip mapping.
    /// </summary>
    void load_bikes_career(int bike_no)
    {
        string _bikeName = "bike" + bike_no;
        get_basic_bike_Type("bike" + bike_no);
        // For example, bike 3 loads "IBikes/bike3B".
        string path = "IBikes/" + _bikeName + "B";
        loadprefab(path, "bike" + bike_no);

        //1 bike+player
        switch (_bikeName)
        {
            case "bike1":
                Install_Animations_RAJPUTANA_MID();
                break;
            case "bike2":
                Install_Animations_NINJA();
                break;
            case "bike3":
                Install_Animations_RAJPUTANA_SHORT();
                break;
            case "bike4":
                Install_Animations_RAJPUTANA_MID();
                break;
            case "bike5":
                Install_Animations_NINJA();
                break;
            case "bike6":
                Install_Animations_RAJPUTANA_SHORT();
                break;
            case "bike7":
                Install_Animations_RAJPUTANA_LONG();
                break;
            case "bike8":
                Install_Animations_NINJA();
                break;
            case "bike9":
                Install_Animations_CBR();
                break;
            case "bike10":
                Install_Animations_NINJA();
                break;
            case "bike11":
                Install_Animations_VMAX();
                break;
        }
    }
}
