/*
 * Previews alternate clothing on a model while the mouse is held on a body part. Start finds two
 * sets of five pieces by name, hides the second set, sets the idle clip to loop and loads a fixed
 * texture for each piece. On mouse down, OnGUI raycasts from the pointer and swaps the hit part's
 * first piece for its second. Any mouse up restores all of the first pieces.
 */
using UnityEngine;

public class Main : MonoBehaviour {

    public GameObject Face1, Hair1, Pants1, Shoes1, Top1;
    public GameObject Face2, Hair2, Pants2, Shoes2, Top2;
    // Use this for initialization
    void Start ()
    {
        Face1 = GameObject.Find("face-1");
        Hair1 = GameObject.Find("hair-1");
        Pants1 = GameObject.Find("pants-1");
        Shoes1 = GameObject.Find("shoes-1");
        Top1 = GameObject.Find("top-1");

        Face2 = GameObject.Find("face-2");
        Hair2 = GameObject.Find("hair-2");
        Pants2 = GameObject.Find("pants-2");
        Shoes2 = GameObject.Find("shoes-2");
        Top2 = GameObject.Find("top-2");

        Face2.active = false;
        Hair2.active = false;
        Pants2.active = false;
        Shoes2.active = false;
        Top2.active = false;

        animation["idle1"].wrapMode = WrapMode.Loop;
        
        // Textures are resource paths under "Texture/Male". A missing resource gives a null
        // texture through the as-cast.
        Face1.renderer.material.mainTexture = Resources.Load("Texture/Male/male_face-1") as Texture;
        Hair1.renderer.material.mainTexture = Resources.Load("Texture/Male/male_hair-1_brown") as Texture;
        Top1.renderer.material.mainTexture = Resources.Load("Texture/Male/male_top-1_blue") as Texture;
        Pants1.renderer.material.mainTexture = Resources.Load("Texture/Male/male_pants-1_blue") as Texture;
        Shoes1.renderer.material.mainTexture = Resources.Load("Texture/Male/male_shoes-1_black") as Texture;

        Top2.renderer.material.mainTexture = Resources.Load("Texture/Male/male_top-2_green") as Texture;
        Pants2.renderer.material.mainTexture = Resources.Load("Texture/Male/male_pants-2_blue") as Texture;
        Hair2.renderer.material.mainTexture = Resources.Load("Texture/Male/male_hair-2_brown") as Texture;
        Face2.renderer.material.mainTexture = Resources.Load("Texture/Male/male_face-2") as Texture;
        Shoes2.renderer.material.mainTexture = Resources.Load("Texture/Male/male_shoes-2_brown") as Texture;
    }
	
	// Update is called once per frame
	void Update () {
	}

    void OnGUI()
    {
        if (Event.current.type == EventType.mouseDown )
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            // The return value is ignored. When nothing is hit within 30 units, hit keeps its
            // default value with a null transform, and the next test handles that.
            Physics.Raycast(ray, out hit, 30);

            if (hit.transform != null )
            {
                // The hit collider's own name chooses the category, not the pieces found in Start.
                // The scene therefore needs colliders named "top", "face", "pants", "hair" and
                // "shoes".
                if (hit.transform.gameObject.name.Equals("top"))
                {
                    Top1.active = false;
                    Top2.active = true;
                }
                else if (hit.transform.gameObject.name.Equals("face"))
                {
                    Face1.active = false;
                    Face2.active = true;
                }
                else if (hit.transform.gameObject.name.Equals("pants"))
                {
                    Pants1.active = false;
                    Pants2.active = true;
                }
                else if (hit.transform.gameObject.name.Equals("hair"))
                {
                    Hair1.active = false;
                    Hair2.active = true;
                }
                else if (hit.transform.gameObject.name.Equals("shoes"))
                {

                    Shoes1.active = false;
                    Shoes2.active = true;
                }
            }
        }
        // Restoring every category on any mouse up makes the swap a hold-to-preview rather than a
        // toggle.
        if(Event.current.type == EventType.mouseUp)
        {
            Face1.active = true;
            Face2.active = false;
            
            Top1.active = true;
            Top2.active = false;

            Pants1.active = true;
            Pants2.active = false;

            Hair1.active = true;
            Hair2.active = false;

            Shoes1.active = true;
            Shoes2.active = false;
        }
    }
}
