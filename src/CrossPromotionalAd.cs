/*
 * Downloads an XML feed when the component starts, and polls that request in Update each frame.
 * Once the request finishes without error, readXml parses the first game's entries and starts
 * requests for its image and links. LoadImages then polls the image request and keeps the texture.
 * OnGUI draws a full-screen picture with two buttons only after ShowAd has been called and the
 * image exists. showAd is static, so ShowAd and CloseCrossPromotionalAd affect every instance at
 * once.
 */
using UnityEngine;
using System.Xml;

public class CrossPromotionalAd : MonoBehaviour {

	public GameObject prefab;
	public Texture2D noThanks;
	public Texture2D tryNow;

	private WWW url;
	private WWW[]  gameNameWWW;
	private WWW[]  gameLinkWWW;
	private WWW[]  gameImageWWW;

	private string downloadedDocData;

	const short numberOfApps = 10;

	private string[] downloadedDocURL = new string[numberOfApps];
	private string[] gameName = new string[numberOfApps];
	private string[] gameLink = new string[numberOfApps];
	private string[] gameImage = new string[numberOfApps];

	Texture2D[] images; 
	private int imagesCount;
		
	private GUIStyle style;

	private bool done = false;
	private bool imageDownloaded = false;
	/// <summary>
	/// Static, so other code can open or close the ad without a reference to the component.
	/// </summary>
	private static bool showAd = false;
	private void Awake()
	{
	}
	// Use this for initialization
	void Start () 
	{
		gameNameWWW  = new WWW[numberOfApps];
		gameImageWWW = new WWW[numberOfApps];
		gameLinkWWW  = new WWW[numberOfApps];
		images       = new Texture2D[numberOfApps];

		style = GUIStyle.none;

		url = new WWW("http://203.0.113.10/promoApp/gameData.php");
		Debug.Log("Starting Cross Promotional Ad Download");

	}
	public static void ShowAd()
	{
		showAd = true;
	}
	public static void CloseCrossPromotionalAd()
	{
		Debug.Log ("Closing Cross Promotional Ad");
		showAd = false;
	}

	void readXml() 
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(downloadedDocData);
		XmlNodeList part = doc.SelectNodes("data");
		
		// Only the "game0" child of each root "data" node is read. If any of these children is
		// missing, SelectSingleNode returns null and the InnerText access throws.
		foreach (XmlNode gameData in part)
		{
			gameName[0] =  gameData.SelectSingleNode("game" + 0 + "/name").InnerText;
			gameLink[0] =  gameData.SelectSingleNode("game" + 0 + "/aurl").InnerText;
			gameImage[0] = gameData.SelectSingleNode("game" + 0 + "/imageLarge").InnerText;
			gameLink[1]  = gameData.SelectSingleNode("game" + 0 + "/iurl").InnerText;
			gameNameWWW[0]  = new WWW(gameName[0]);
			gameImageWWW[0]  = new WWW(gameImage[0]);
			gameLinkWWW[0]  = new WWW(gameLink[0]);
			gameLinkWWW[1]  = new WWW(gameLink[1]);
			Debug.Log(gameImage[0]);

		}
		
		
	}

	// Load the images. 
	void LoadImages() 
	{
		// done guarantees that readXml has already created gameImageWWW[0]. imageDownloaded makes
		// the texture be taken only once.
		if(!imageDownloaded && done ) 
		{
			
			if(gameImageWWW[0].isDone) 
			{ 
				images[0] = gameImageWWW[0].texture;
				imagesCount++;
				imageDownloaded = true;
			}
		} 
		
	}
	void OnGUI()
	{
		if(showAd && imageDownloaded)
		{
			GUIExt.DrawTextureAspectFull(new Rect(0, 0, 1024, 768),images[0] );
			style.normal.background = tryNow;
			if (GUIExt.Button(new Rect(700, 400, 200, 90), " ", style))
			{
				Application.OpenURL( gameLink[0]);
			}
			style.normal.background = noThanks;
			if (GUIExt.Button(new Rect(700, 550, 200,  90), " ", style))
			{
				CloseCrossPromotionalAd();
			}
		}
	}
	// Update is called once per frame
	void Update () 
	{		
		// If the request fails, error is non-null, so done stays false, readXml never runs and the
		// ad never appears.
		if(url.isDone == true && done == false && url.error == null )
		{			
			downloadedDocData = url.text;
			done = true;
			readXml();
		}	
		LoadImages();
	}
}
