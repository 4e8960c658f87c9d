/*
 * Restores a character's outfit from a comma-separated PlayerPrefs string, lets the shop preview,
 * buy and check outfit pieces, and turns the character with horizontal drags. Awake parses the
 * saved string into a dictionary that maps Wardrobe entries (scene object, type, visibility state)
 * to a texture value, then applies visibility and textures. changeAttire and changeTexture only
 * change the scene and record the touched piece's type in _currType. itemBought updates the
 * dictionary and calls writeWardrobe, which uses that _currType to set sibling states before
 * saving and then clears it. Drags in OnGUI add to the angle y, which FixedUpdate applies as a Y
 * rotation.
 */
using UnityEngine;
using System.Collections.Generic;

public class JohnScript : MonoBehaviour {
    /// <summary>
    /// Drag sensitivity: with the other factors in OnGUI, 100 turns a 10-pixel drag over a 0.02 s
    /// frame into 10*100*0.02*0.09 = 1.8 degrees.
    /// </summary>
    public float ySpeed=100.0f;
    private float startPosX;
    private float prevPosX;
    private float endPosX;
    private float diffX;
    private float y = 180.0f;
    private bool _onTouchDown;
    /// <summary>
    /// Texture values look like "top_4". The part before the first underscore names the texture
    /// folder and is also the key that texRef arguments are matched against.
    /// </summary>
    private Dictionary<Wardrobe,string> JohnWardrobe;
    private string _currType = string.Empty;
    /// <summary>
    /// The dictionary must exist before readWardrobe fills it, and executeWardrobe needs the filled
    /// dictionary, so these three steps have to run in this order.
    /// </summary>
    void Awake () {
        JohnWardrobe = new Dictionary<Wardrobe, string>();
        readWardrobe();
        executeWardrobe();
    }
    
    void Start () {
        animation.Play("Idle1");
        animation.wrapMode = WrapMode.Loop;
    }
    
    void FixedUpdate () {
        transform.localRotation = Quaternion.Euler(0,-y,0);
    }
    
    /// <summary>
    /// Each comma-separated entry is read as "childName#type_state#textureValue". For example,
    /// "Top#2_1#top_4" gives a Wardrobe for child "Top" with type "2", state "1" and value "top_4".
    /// Each entry is expected to have three '#' parts and an underscore in the middle part.
    /// </summary>
    void readWardrobe(){
        
        //get data from playerprefs..
        string txt = PlayerPrefs.GetString("johnWardrobe");
        
        //split it to get current assets..
        string[] temp = txt.Split(',');
        GameObject wardrobeObjs = transform.FindChild("Customisation_Grp").gameObject;
        //create object for Johnobject and add it to the dictionary...
        for(int i=0;i<temp.Length;i++){
            string[] data = temp[i].Split('#');
            
            Wardrobe wardObj= new Wardrobe();
            
            // The saved name "helmetMesh" stands for the child "Secondary_Helmet", and
            // writeWardrobe maps it back when saving.
            if(data[0]!="helmetMesh"){
                wardObj.nameObj = wardrobeObjs.transform.FindChild(data[0]).gameObject;
            }else{
                wardObj.nameObj = wardrobeObjs.transform.FindChild("Secondary_Helmet").gameObject;
            }
            
            string state = data[1];
            // Type groups pieces that replace one another in changeAttire, and state "0" means the
            // piece is hidden.
            wardObj.type = state.Split('_')[0];
            wardObj.state = state.Split('_')[1];
            
            JohnWardrobe.Add(wardObj,data[2]);
        }
    }
    
    void executeWardrobe(){
        
        foreach(KeyValuePair<Wardrobe,string> data in JohnWardrobe){
            GameObject temGo = data.Key.nameObj;
            if(data.Key.state=="0"){
                temGo.SetActiveRecursively(false);
            }
            string val = data.Value;
            string path = "UI/Texture/johnWardrobe/" + val.Split('_')[0] + "/";
            Texture t = Resources.Load(path + val) as Texture;
            // When an object's name contains "obj", it is treated as a pair with children "L" and
            // "R", and both children get the texture.
            if(!temGo.name.Contains("obj")){
                temGo.renderer.material.mainTexture = t;
            }else{
                GameObject go1 = temGo.transform.FindChild("L").gameObject;
                GameObject go2 = temGo.transform.FindChild("R").gameObject;
                go1.renderer.material.mainTexture = t;
                go2.renderer.material.mainTexture = t;
            }
        }
    }
    
    /// <summary>
    /// Previews a piece without saving it. A texRef containing an underscore, such as "n_top",
    /// keeps only the part after the underscore ("top") and removes that piece instead of wearing
    /// it. The matched piece is shown or hidden, and the first other piece of its type is switched
    /// the opposite way. Every other entry goes back to its stored state and texture.
    /// </summary>
    public void changeAttire(string texRef, string texNum){
        bool none=false;
        if(texRef.Contains("_")){
            texRef = texRef.Split('_')[1];
            none = true;
        }
        
        GameObject toggledPiece=null;
        
        foreach(KeyValuePair<Wardrobe,string> data in JohnWardrobe){
           string name =  data.Value.Split('_')[0];
           if(name==texRef){
                GameObject temGo = data.Key.nameObj;
               // Removing a piece hides it and shows the first other piece of the same type in
               // dictionary order, so the slot keeps a visible piece whenever such a sibling
               // exists.
               if(none){
                    temGo.SetActiveRecursively(false);
                    _currType = data.Key.type;
                    foreach(KeyValuePair<Wardrobe,string> nData in JohnWardrobe){
                        if(nData.Key.type== _currType){
                            if(nData.Value.Split('_')[0]!=texRef){
                                nData.Key.nameObj.SetActiveRecursively(true);
                                // The piece toggled here is remembered so the else branch below
                                // leaves it as toggled when the loop reaches it later.
                                toggledPiece = nData.Key.nameObj;
                                break;
                            }
                        }
                    }
               }else{
                    // Wearing a piece shows it, hides the first sibling of its type and loads the
                    // requested texture. For example, texRef "top" with texNum "2" loads
                    // "UI/Texture/johnWardrobe/top/top_2".
                    temGo.SetActiveRecursively(true);
                    _currType = data.Key.type;
                    foreach(KeyValuePair<Wardrobe,string> nData in JohnWardrobe){
                        if(nData.Key.type== _currType){
                            if(nData.Value.Split('_')[0]!=texRef){
                                nData.Key.nameObj.SetActiveRecursively(false);
                                toggledPiece = nData.Key.nameObj;
                                break;
                            }
                        }
                    }
                    
                    string cText = texRef + "_" + texNum;
                    string path = "UI/Texture/johnWardrobe/" + cText.Split('_')[0] + "/";
                    Texture t = Resources.Load(path + cText) as Texture;
                    if(!temGo.name.Contains("obj")){
                        temGo.renderer.material.mainTexture = t;
                    }else{
                        GameObject go1 = temGo.transform.FindChild("L").gameObject;
                        GameObject go2 = temGo.transform.FindChild("R").gameObject;
                        go1.renderer.material.mainTexture = t;
                        go2.renderer.material.mainTexture = t;
                    }
                }
            }else{
                // Entries that don't match are restored from their saved state and texture, which
                // undoes earlier previews. The piece swapped above is skipped, so this restore
                // does not undo the swap.
                GameObject temGo = data.Key.nameObj;
                if(data.Key.state=="0" && temGo!=toggledPiece){
                    temGo.SetActiveRecursively(false);
                }else if(temGo!=toggledPiece){
                    temGo.SetActiveRecursively(true);
                }
                
                string val = data.Value;
                string path = "UI/Texture/johnWardrobe/" + val.Split('_')[0] + "/";
                Texture t = Resources.Load(path + val) as Texture;
                if(!temGo.name.Contains("obj")){
                    temGo.renderer.material.mainTexture = t;
                }else{
                    GameObject go1 = temGo.transform.FindChild("L").gameObject;
                    GameObject go2 = temGo.transform.FindChild("R").gameObject;
                    go1.renderer.material.mainTexture = t;
                    go2.renderer.material.mainTexture = t;
                }
            }
        }
    }
    
    /// <summary>
    /// Works like changeAttire but stops after the first matching entry. When wearing, it shows and
    /// retextures the piece without hiding any sibling, and it restores no other entries.
    /// </summary>
    public void changeTexture(string texRef, string texNum){
        bool none=false;
        if(texRef.Contains("_")){
            texRef = texRef.Split('_')[1];
            none = true;
        }
        foreach(KeyValuePair<Wardrobe,string> data in JohnWardrobe){
           string name =  data.Value.Split('_')[0];
           if(name==texRef){
                GameObject temGo = data.Key.nameObj;
                
                if(none){
                    temGo.SetActiveRecursively(false);
                    _currType = data.Key.type;
                    foreach(KeyValuePair<Wardrobe,string> nData in JohnWardrobe){
                        if(nData.Key.type== _currType){
                            if(nData.Value.Split('_')[0]!=texRef){
                                nData.Key.nameObj.SetActiveRecursively(true);
                                break;
                            }
                        }
                    }
                }else{
                    temGo.SetActiveRecursively(true);
                    string cText = texRef + "_" + texNum;
                    string path = "UI/Texture/johnWardrobe/" + cText.Split('_')[0] + "/";
                    Texture t = Resources.Load(path + cText) as Texture;
                    if(!temGo.name.Contains("obj")){
                        temGo.renderer.material.mainTexture = t;
                    }else{
                        GameObject go1 = temGo.transform.FindChild("L").gameObject;
                        GameObject go2 = temGo.transform.FindChild("R").gameObject;
                        go1.renderer.material.mainTexture = t;
                        go2.renderer.material.mainTexture = t;
                    }
                }   
                
                break;
            }
        }
    }
    
    /// <summary>
    /// Rebuilds the string in the format readWardrobe parses and saves it. Entries of type
    /// _currType other than texRef get state "1" for a removal and "0" otherwise. The matching
    /// entry and pieces of other types keep their state. New states are written back into the keys
    /// so the dictionary matches what was saved.
    /// </summary>
    void writeWardrobe(string texRef){
        
        bool none=false;
        if(texRef.Contains("_")){
            texRef = texRef.Split('_')[1];
            none = true;
        }
        
        string txt = string.Empty;
        
        foreach(KeyValuePair<Wardrobe,string> data in JohnWardrobe){
            
            string name=string.Empty;
            
            if(data.Key.nameObj.name!="Secondary_Helmet"){
                name = data.Key.nameObj.name;
            }else{
                name = "helmetMesh";
            }
            string type= data.Key.type ;
            string state= string.Empty;
            
            if(type==_currType){
                if(data.Value.Split('_')[0]!=texRef){
                    if(none){
                        state="1";
                    }else{
                        state="0";
                    }
                }else{
                    state= data.Key.state;
                }
            }else{
                state= data.Key.state;
            }
            
            data.Key.state= state;
            string cType = type + "_" + state;
            
            string val = data.Value;
            txt += name + "#" +cType + "#" + val + ",";
            
        }
        txt = txt.Substring(0,txt.Length-1);
        Debug.Log(PlayerPrefs.GetString("johnWardrobe"));
        PlayerPrefs.SetString("johnWardrobe",txt);
        PlayerPrefs.Save();
        Debug.Log(PlayerPrefs.GetString("johnWardrobe"));
        // After this is cleared, a later save changes sibling states only if changeAttire or
        // changeTexture has set _currType again.
        _currType = string.Empty;
        
    }
    
    /// <summary>
    /// Commits a choice for the first entry whose prefix matches. Wearing marks the piece visible
    /// and stores "texRef_texNum" as its value. Removing hides the piece and marks the first other
    /// piece of type _currType visible, so _currType must already be set. Both cases save through
    /// writeWardrobe, with "n_" added back for removals.
    /// </summary>
    public void itemBought(string texRef, string texNum){
        bool none=false;
        if(texRef.Contains("_")){
            texRef = texRef.Split('_')[1];
            none = true;
        }
        
        string texData = texRef + "_" + texNum;
        foreach(KeyValuePair<Wardrobe,string> data in JohnWardrobe){
            string name = data.Value.Split('_')[0];
            if(texRef==name){
                if(none){
                    data.Key.state="0";
                    foreach(KeyValuePair<Wardrobe,string> nData in JohnWardrobe){
                        if(nData.Key.type== _currType){
                            if(nData.Value.Split('_')[0]!=texRef){
                                nData.Key.state="1";
                                break;
                            }
                        }
                    }
                }else{
                    data.Key.state="1";
                    JohnWardrobe[data.Key] = texData;
                }
                break;
            }
        }
        if(none){
            writeWardrobe("n_"+texRef);
        }else{
            writeWardrobe(texRef);
        }
    }
    
    /// <summary>
    /// Answers from the first entry with a matching prefix, and returns true when no entry matches.
    /// Take a stored "top_2": if it is visible, ("top","2") gives false and ("top","3") gives true.
    /// If it is hidden (state "0"), a wear request gives true and a removal request gives false.
    /// </summary>
    public bool itemAvailable(string texRef, string texNum){

        bool none=false;
        if(texRef.Contains("_")){
            texRef = texRef.Split('_')[1];
            none = true;
        }
        
        bool isAvailable=true;
        foreach(KeyValuePair<Wardrobe,string> data in JohnWardrobe){
            string name = data.Value.Split('_')[0];
            if(texRef==name){
                string texData = texRef + "_" + texNum;
                if(data.Value==texData){
                    isAvailable = false;
                }
                if(data.Key.state=="0"&&!none){
                    isAvailable = true;
                }else if(data.Key.state=="0"&&none){
                    isAvailable = false;
                }
                break;
            }
        }
        return isAvailable;
    }
    
    void OnGUI () {
        if(Event.current.type == EventType.mouseDrag){
            if(!InputManager.onInterface){
                if(!_onTouchDown)
                {
                    startPosX = Input.mousePosition.x;
                    prevPosX = Input.mousePosition.x;
                    _onTouchDown = true;
                }
                
                endPosX = Input.mousePosition.x;
                
                diffX = endPosX - prevPosX;
                
                y+=(diffX*ySpeed*Time.deltaTime*0.09f);       
			}
            prevPosX = endPosX;
        }
        if(Event.current.type == EventType.mouseUp){
            _onTouchDown = false;
            prevPosX = 0.0f;
            diffX = 0.0f;
            startPosX=0.0f;
            endPosX=0.0f;
        }
    }
    
}
