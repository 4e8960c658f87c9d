/*
 * Shows a random loading tip, then loads the scene named in the "goTo" preference. Before loading,
 * it removes any banner and, for every target other than GAMEPLAY, asks an Android ad wrapper for
 * an interstitial. The same file defines a full-screen fade: FullScreenFadeImage holds a colour
 * texture, a draw rectangle and a FullScreenFadeData state, and DrawFade advances the alpha and
 * draws on each repaint. FadeImage is a fade that draws a texture loaded from Resources in a given
 * area.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour {
	private string goTo;
	public TextMesh Tip;
	private float elapsedTime;
	private int tipIndex;
	private string[] tips_text = new string[7];
	// Use this for initialization
	void Awake () {
	}
	
	void Start () {
		goTo = PlayerPrefs.GetString("goTo");
		tips_text[0] = "TIP: Tap on John in the Menu to \ncustomize him";
		tips_text[1] = "TIP: Upgrade your bike \nto beat stronger opponents";
		tips_text[2] = "TIP: Some bikes perform similarly.\n Choose the one that fits you best! ";
		tips_text[3] = "TIP: Stuck in a race? \nTime to upgrade your bike!";
		tips_text[4] = "TIP: Choose your upgrades carefully!";
		tips_text[5] = "TIP: Higher level bikes may start \noff weak, but upgrade them to \nunleash a monster!";
		tips_text[6] = "TIP: You can turn on SHAKE control \nfrom the options menu!";
		// Random.Range with int bounds excludes the maximum, so the index runs from 0 to 6.
		tipIndex = Random.Range(0, tips_text.Length);
		Tip.text = tips_text[tipIndex];
		LoadScene();
	}
	
	void Update () {
	}

	void LoadScene()
	{
		// The banner object may be absent, so it is looked up before the destroyBanner message is
		// sent.
		if(GameObject.Find("addNetwork") != null)
		{
			GameObject.Find("addNetwork").SendMessage("destroyBanner");
		}
		
		if(goTo != "GAMEPLAY")
		{
			CallInterstatialAD();
		}
		
		Application.LoadLevel(goTo);
	}
	
	public void CallInterstatialAD()
	{
		// Gets the running Android activity from UnityPlayer and passes it to the wrapper's
		// constructor; using disposes the Java object reference once the call returns.
		AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
           	AndroidJavaObject currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
           	using (AndroidJavaObject adWrapper = new AndroidJavaObject("com.unity3d.wrapper.i.IWrapper", currentActivity))
           	{
                    	adWrapper.Call("loadLeadboltAds", "YOUR_LEADBOLT_SECTION_ID", 0);
           	}
	}
}

//---------------------------------
public class FadeImage : FullScreenFadeImage{
	
	Texture2D _image;
	
	FullScreenFadeImage.FullScreenFadeData _fadeimagedata;
	
	//------------------------------------------
	public void init(FullScreenFadeImage.FullScreenFadeData data, string texpath, Rect drawarea){
		
		// Base init builds the solid colour texture and sets full-screen drawing; the area and
		// image set next replace both.
		init (data);
		
		//-- Set Draw Area
		setDrawArea(drawarea);
		
		//-- Set Image
		setImage((Texture2D)Resources.Load(texpath));
	}
	
}
//
//---------------------------------
///
public class FullScreenFadeImage : ScriptableObject{
	
	const float MAX_VALUE = 1.0f;
	const float MIN_VALUE = 0.0f;
	
	Texture2D _image;
	bool _fadeinoutLock;
	bool _fadeoutinLock;
	
	Color _currentFadeValue = new Color(0, 0, 0, 1);
	FullScreenFadeImage.FullScreenFadeData _fadeimagedata;
	/// <summary>
	/// Held in screen pixels; setDrawArea fills it from design units measured against
	/// GameInfo.MAX_WIDTH and MAX_HEIGHT.
	/// </summary>
	Rect _draw_area = new Rect(0, 0, Screen.width, Screen.height);
	
	float _waitTime;
	
	//------------------------------------------
	public void init(FullScreenFadeImage.FullScreenFadeData data){
		
		_fadeimagedata = data;
		
		//-- create 2D texture
		_image = new Texture2D(16, 16, TextureFormat.ARGB32, true, true);
		_image = fillTex(_image, getColor(_fadeimagedata._fadecolor));
		
		_draw_area = new Rect(0, 0, Screen.width, Screen.height);
		
		_currentFadeValue = getColor(_fadeimagedata._fadecolor);
		_waitTime = _fadeimagedata._waitTime;
		
		ResetFadeColor();
		
	}
	
	
	public void setDrawArea(Rect area){
		
		// Scales design units to pixels, so an x of half MAX_WIDTH becomes half of Screen.width;
		// getDrawArea applies the inverse.
		_draw_area.x = Screen.width * (area.x / GameInfo.MAX_WIDTH);
		_draw_area.y = Screen.height * (area.y / GameInfo.MAX_HEIGHT);
		_draw_area.width = Screen.width * (area.width / GameInfo.MAX_WIDTH);
		_draw_area.height = Screen.height * ( area.height / GameInfo.MAX_HEIGHT);
	
	}

	public Rect getDrawArea(){
		return new Rect()	{
		x				=	_draw_area.x * GameInfo.MAX_WIDTH / Screen.width,
		y				=	_draw_area.y * GameInfo.MAX_HEIGHT / Screen.height,
		width			=	_draw_area.width*GameInfo.MAX_WIDTH/Screen.width,
		height			=	_draw_area.height*GameInfo.MAX_HEIGHT/Screen.height
		};
	}
	//-- image
	public void setImage(Texture2D image){
		
		_image = image;
		
	}
	
	public void setFadeEffect(FadeType _ftype){
		
		_fadeimagedata._fadetype = _ftype;
		
	}
	
	public void playfade(){
		
		_fadeimagedata._playstate = PlayState.PLAY_ONCE;
		
	}
	
	public void stopfade(){
		
		_fadeimagedata._playstate = PlayState.STOP;
		
	}
	
	public void playloopfade(){
		
		_fadeimagedata._playstate = PlayState.PLAY_LOOP;
		
	}
	
	/// <summary>
	/// Only red, green and blue change, so the alpha and the fade progress are kept; the texture is
	/// repainted only when one of them differs.
	/// </summary>
	public void changeFadeColor(FadeColor _tempfade){
		
		//-- 바뀌면 다시 그려준다.
		if(_currentFadeValue.r != getColor(_tempfade).r || _currentFadeValue.g != getColor(_tempfade).g || _currentFadeValue.b != getColor(_tempfade).b){
			
			_currentFadeValue.r = getColor(_tempfade).r;
			_currentFadeValue.g = getColor(_tempfade).g;
			_currentFadeValue.b = getColor(_tempfade).b;
			_image = fillTex(_image, _currentFadeValue);
		}
		
	}
	//-- draw 
	public void DrawFade(){
		
		// OnGUI also runs for layout and input events, so the fade is advanced and drawn only on
		// repaint; GUI.color is reset to white afterwards so later GUI drawing is not tinted.
		if(Event.current.type == EventType.Repaint){
		
			// PLAY_ONCE switches to STOP when the fade completes, which is how a caller polling
			// getplaystate sees the end. PLAY_LOOP restarts from the starting alpha. PAUSE and
			// STOP only draw the current value.
			switch(_fadeimagedata._playstate){
				
			case PlayState.PLAY_ONCE:
				if(IsFadeDone(_fadeimagedata._fadetype)){
					
					stopfade();
				}
				break;
			case PlayState.PLAY_LOOP:
				if(IsFadeDone(_fadeimagedata._fadetype)){
					ResetFadeColor();
				}
				
				break;
			case PlayState.PAUSE:
				
				break;
			case PlayState.STOP:
				break;
			}
			
			Matrix4x4 tempMatrix = GUI.matrix;
			GUI.color = _currentFadeValue;
			GUI.DrawTexture(_draw_area, _image);
			
			//-- for texture
		   	GUI.matrix = tempMatrix;
			//-- for color
		   	GUI.color = Color.white;
		}
	}
	
	
	public void setplaystate(PlayState state){
		_fadeimagedata._playstate = state;
	}
	
	public PlayState getplaystate(){
		
		return _fadeimagedata._playstate;
		
	}
	
	public FadeType getfadetype(){
		return _fadeimagedata._fadetype;
	}
	
	//-------------------
	//-- local method
	//-------------------
	//-- color
	Texture2D fillTex(Texture2D tex, Color paintcolor){
		
		int x = 0, y = 0;
		//-- set pixes
		for(x=0; x<tex.width; x++)
		{
		    for( y=0; y<tex.height; y++)
		    {
		        tex.SetPixel(x, y,paintcolor);
		    }
		}
		// Apply(true) uploads the pixels and rebuilds the mipmaps the texture was created with.
		tex.Apply(true);
		return tex;
	}
	
	/// <summary>
	/// Sets the starting alpha: 0 for types that fade in first and 1 for types that fade out first.
	/// </summary>
	void ResetFadeColor(){
		
		switch(_fadeimagedata._fadetype){
			
		case FadeType.FADE_IN:
		case FadeType.FADE_IN_OUT:
			_currentFadeValue.a = MIN_VALUE;
			break;
		case FadeType.FADE_OUT:
		case FadeType.FADE_OUT_IN:
			_currentFadeValue.a = MAX_VALUE;
			break;
		}
		
	}
	
	Color getColor(FadeColor _fcolor){
		
		switch(_fcolor){
			
		case FadeColor.BLACK	: return Color.black;
		case FadeColor.BLUE		: return Color.blue;
		case FadeColor.GREEN	: return Color.green;
		case FadeColor.RED		: return Color.red;
		case FadeColor.WHITE	: return Color.white;
		case FadeColor.GREY		: return Color.grey;
		default					: return Color.black;
		
		}
	}
	
	/// <summary>
	/// Alpha moves by _fadespeed per call rather than per second, so a speed of 0.01 needs about
	/// 100 repaints to go from 0 to 1.
	/// </summary>
	bool IsFadeDone(FadeType _tempfadetype){
		
		switch(_tempfadetype){
			
		case FadeType.FADE_IN:
			
			if(_currentFadeValue.a < MAX_VALUE){
				_currentFadeValue.a += _fadeimagedata._fadespeed ;
			}
			else{
				return true;
			}
			break;
		case FadeType.FADE_OUT:
			
			if(_currentFadeValue.a > MIN_VALUE){
				_currentFadeValue.a -= _fadeimagedata._fadespeed;
			}
			else{
				return true;
			}
			break;
		// Fades in, counts _waitTime down in seconds while holding, then sets the lock and fades
		// out. The lock lives in a field so the phase survives between calls, and it is cleared
		// once the cycle ends. FADE_OUT_IN runs the same steps in reverse order.
		case FadeType.FADE_IN_OUT:
			
			if(!_fadeinoutLock){
				if(IsFadeDone(FadeType.FADE_IN)){
					
					_waitTime -= Time.deltaTime;

					if(_waitTime <= 0){
						_fadeinoutLock = true;
						_waitTime = _fadeimagedata._waitTime;
					}
				}
				
			}
			else if(IsFadeDone(FadeType.FADE_OUT)){
				
				_fadeinoutLock = false;
				
				return true;
			}
			
			break;
		case FadeType.FADE_OUT_IN:
			
			if(!_fadeoutinLock){
				if(IsFadeDone(FadeType.FADE_OUT)){
					
					_waitTime -= Time.deltaTime;

					if(_waitTime <= 0){
						_fadeoutinLock = true;
						_waitTime = _fadeimagedata._waitTime;
					}
				}
				
			}
			else if(IsFadeDone(FadeType.FADE_IN)){
				
				_fadeoutinLock = false;
				
				return true;
			}
			break;
		}
		
		return false;
	}

	public enum PlayState{
	
		PLAY_ONCE,
		PLAY_LOOP,
		PAUSE,
		STOP
	}
	
	public enum FadeType
	{
	    FADE_IN,
	    FADE_OUT,
	    FADE_IN_OUT,
	    FADE_OUT_IN
	}
	
	public enum FadeColor
	{
	    RED,
	    BLUE,
	    GREEN,
	    WHITE,
	    BLACK,
	    GREY
	}
	
	/// <summary>
	/// _fadespeed is the alpha step per repaint, and _waitTime is the hold in seconds between the
	/// two halves of a combined fade.
	/// </summary>
	public struct FullScreenFadeData{
		
		public PlayState _playstate;
		public FadeType _fadetype;
		public FadeColor _fadecolor;
		public float _fadespeed;
		public float _waitTime;
	}
}
