/*
 * Fills a leaderboard page with names and scores from a web request, and shows the player's rank
 * when a table id is set. Start resolves the page element, the scroll measure object, the rank
 * display and the row count. Reset repositions the camera and the character, clears the scroll
 * measurements and starts the two request coroutines. Their responses flow through readMessage and
 * updateScore, and through readRank.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
public class LeaderboardManager : MonoBehaviour {
	
	private Element _elem;
	private GameObject _vMeasure;
	private WWW top10;
	private WWW rank;
	private int _hCount;
	private string _parentType="vScroll";
	
	private List<string> leaderList;
	
	private GameObject _yourRank;
	
	void Start () {
		
		_elem = GameInfo.GetElement(this.gameObject.name);
		
		leaderList = new List<string>();
		
		foreach(Element e in GameInfo.elementList){
			if(e.page=="leader"&&e.type=="vMeasure"){
				_vMeasure = GameObject.Find(e.name);
			}
		}
		
		_yourRank = GameObject.Find ("yourRank");
		
		// Rows are elements 1 to _hCount, so element 0 is left out, and the request asks for that
		// many entries.
		_hCount = GameInfo.GetScrollCount(_parentType,_elem.page,_elem.subPart)-1;

	}
	
	void Update () {
		if(_yourRank.active&&GameInfo.tableId==string.Empty){
			_yourRank.SetActiveRecursively(false);
		}
	}
	
	void Reset(){
		
		//Reset camera on mainmenu scene..

        Camera.main.transform.position = new Vector3(0,0,0);
        Camera.main.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		
		ScrollAdjuster scroll = (ScrollAdjuster)_vMeasure.GetComponent(typeof(ScrollAdjuster));
		if(scroll._objectToMesure.Count>=1){
			scroll._objectToMesure.Clear();
		}
		
		GameInfo.John.transform.position = new Vector3(1.38f, -1.002f, 4.783f);
        GameInfo.John.transform.rotation = Quaternion.Euler(new Vector3(0, 214.83f, 0));
		GameInfo.John.SetActiveRecursively(true);
		GameInfo.John.SendMessage("repairWardrobe");
		
		if(GameInfo.tableId==string.Empty){
			_yourRank.SetActiveRecursively(false);
		}else{
			StartCoroutine("getYourRank");
		}
		
		StartCoroutine("getData");
		
	}
	
	IEnumerator getData(){
		top10 = new WWW("http://game-server.example/CommonBoard/leaderboard.php?tableName=" + GameInfo.tableName + "&showMax=" + _hCount + "&format=1&fid=0");
		yield return top10;
		readMessage(top10.text);
		
	}
	
	IEnumerator getYourRank(){
		rank = new WWW("http://game-server.example/CommonBoard/playerRank.php?tableName=" + GameInfo.tableName + "&uid=" + GameInfo.tableId + "&fid=0");
		yield return rank;
		readRank(rank.text);
	}
	
	void Destroy(){
		GameInfo.John.SetActiveRecursively(false);
	}
	
	void handleSelection(Element currEL){
		if(currEL.type==_parentType){
			handleParent(currEL);
		}
	}
	
	void handleParent(Element currEL){
		
	}
	
	void readRank(string msg){
		if(msg.Contains("RANK")){
			
			// The response is split on '~' and the token after the first "RANK" is shown. For
			// example, "A~RANK~12" displays "YOUR RANK IS 12". A response without "RANK" hides the
			// display.
			string[] data = msg.Split('~');
			string score = string.Empty;
			for(int i=0;i<data.Length;i++){
				if(data[i]=="RANK"){
					score = data[i+1];
					break;
				}
			}
			TextMesh tm = (TextMesh)_yourRank.transform.FindChild("score").GetComponent(typeof(TextMesh));
			tm.text = "YOUR RANK IS " + score;
			
		}else{
			_yourRank.SetActiveRecursively(false);
		}
	}
	
	void readMessage(string msg){
		XmlNodeList nodes;
		
		XmlDocument doc = new XmlDocument();
		// With no resolver, the parser does not fetch external resources that the response refers
		// to.
		doc.XmlResolver = null;
		doc.LoadXml(msg);
		nodes = doc.SelectNodes("leaderboard/player");
		
		leaderList.Clear();
		foreach(XmlNode node in nodes) {
			// Each player node's fname and score attributes are joined as "name#score" so
			// updateScore can split them.
			string data = node.Attributes.GetNamedItem("fname").Value + "#" + node.Attributes.GetNamedItem("score").Value;
            leaderList.Add(data);
        }
		
		updateScore();
	}
	
	void updateScore(){
		int j=0;
		// Fills rows in element order until either the rows or the parsed entries run out, so a
		// short list leaves the remaining rows as they were.
		for(int i=1;i<=_hCount&&j<leaderList.Count;i++){
			GameObject sGO = GameObject.Find(GameInfo.GetElement(_parentType,i,_elem.page,_elem.subPart).name);
			string[] data = leaderList[j].Split('#');
			TextMesh name = (TextMesh)sGO.transform.FindChild("name").GetComponent(typeof(TextMesh));
			name.text = data[0];
			TextMesh score = (TextMesh)sGO.transform.FindChild("score").GetComponent(typeof(TextMesh));
			score.text = data[1];
			j++;
		}
	}
	
}
