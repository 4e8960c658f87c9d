/*
 * Dresses the rider model from a saved wardrobe string. Awake stores the first instance in a
 * static field and reads the string from the johnWardrobe preference. PlayerPrefsloader parses it
 * into a dictionary keyed by mesh name. getchild_obj then walks the rider object, finds each
 * customisable mesh by name, and either hides it or loads a texture onto it from a per-mesh
 * Resources folder. The calls must come in that order: Awake, then PlayerPrefsloader, then
 * getchild_obj. Otherwise the dictionary is empty and every mesh lookup throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class JohnTextureManager : MonoBehaviour {

	/// <summary>
	/// Only the first instance to wake is stored here; later instances run but cannot be reached
	/// through this field.
	/// </summary>
	public static JohnTextureManager _johntexturemanager;

	//(0)=type_gameobject(0)#type_texture(1)
	private Dictionary<string,string> Texturecomponents = new Dictionary<string,string>();
	
	/// <summary>
	/// Set in Awake to a folder inside Resources; each mesh branch appends its own subfolder and a
	/// texture name.
	/// </summary>
	private string Resource_path;
	/// <summary>
	/// The raw wardrobe string read in Awake and parsed by PlayerPrefsloader.
	/// </summary>
	private string john_costume;

	private GameObject shirtmesh;
	private GameObject jacketmesh;
	private GameObject pantsmesh;
	private GameObject shoesmesh;
	private GameObject glovesmesh;
	private GameObject shadesmesh;
	private GameObject watchmesh;
	private GameObject armpadmesh;
	private GameObject kneepadmesh;
	/// <summary>
	/// Assigned by getchild_obj at run time, not in the Inspector, and public so other code can
	/// reach the helmet objects.
	/// </summary>
	[HideInInspector]
	public GameObject helmetmesh;
	[HideInInspector]
	public GameObject second_helmet;

	//awake is used for setting/initialization up variables only  
	void Awake () {
		if (_johntexturemanager == null){
			_johntexturemanager = this;
		}

		//string resource path
		Resource_path = "UI/Texture/JohnWardrobe/";

		//string john custume
		john_costume = PlayerPrefs.GetString("johnWardrobe");
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
	
	//Initializes all the game objects for texture mapping
	public void PlayerPrefsloader(){

		// Each comma-separated entry must have at least three #-separated parts: the mesh name,
		// then a token with the flag after an underscore, then a texture name. The last two are
		// joined back with # as the value. An entry with fewer parts throws, and a repeated mesh
		// name makes Add throw. That includes calling this method a second time.
		string[] editpoints = john_costume.Split (',');
		for (int i=0;i<editpoints.Length;i++)
		{
			string[] editpoint = editpoints[i].Split('#');
			Texturecomponents.Add(editpoint[0],editpoint[1]+"#"+editpoint[2]);
		}

	}

	//Initilizes all the newly generated game objects for the bike selected in bike selection scene
	public void getchild_obj(){

		// Only direct children of the rider object are checked; the customisable meshes must sit
		// one level deeper, under Customisation_Grp.
		for (int i=0; i<JohnPlayer.johnPlayer._John.transform.GetChildCount();i++){
			GameObject child = JohnPlayer.johnPlayer._John.transform.GetChild(i).gameObject;

			if(child.name=="Customisation_Grp")
			{
				for (int j=0;j<child.transform.GetChildCount();j++)
				{
					// Each mesh follows one scheme. Its value is split at #, and the first part is
					// split at _. A flag of 0 hides the mesh and its children, 1 loads a texture,
					// and any other number leaves it unchanged. For example, the value pad_1#red
					// loads UI/Texture/JohnWardrobe/extra/red for the arm pads. A mesh found here
					// but missing from the wardrobe string throws KeyNotFoundException.
					if(child.transform.GetChild(j).gameObject.name== "armPadMesh_obj")
					{
						armpadmesh = child.transform.GetChild(j).gameObject;
						string[] tempstringarray = Texturecomponents[armpadmesh.name].Split('#');
						string[] temp_array = tempstringarray[0].Split('_');
						if(int.Parse(temp_array[1])== 0){
							armpadmesh.SetActiveRecursively(false);
						}
						else if(int.Parse(temp_array[1])== 1){
							string texture_path = Resource_path+"extra/"+tempstringarray[1];
							Texture texture = (Texture)Resources.Load(texture_path);
							// Arm pads, gloves, knee pads and shoes put the texture on each of
							// their children's renderers, not on their own.
							for(int k=0; k<armpadmesh.transform.GetChildCount(); k++){
								armpadmesh.transform.GetChild(k).renderer.material.mainTexture = texture;
							}
						}
					}
					else if(child.transform.GetChild(j).gameObject.name== "shadesMesh")
					{
						shadesmesh = child.transform.GetChild(j).gameObject;
						string[] tempstringarray = Texturecomponents[shadesmesh.name].Split('#');
						string[] temp_array = tempstringarray[0].Split('_');
						if(int.Parse(temp_array[1])== 0){
							shadesmesh.SetActiveRecursively(false);
						}
						else if(int.Parse(temp_array[1])== 1){
							string texture_path = Resource_path+"shades/"+tempstringarray[1];
							Texture texture = (Texture)Resources.Load(texture_path);
							// Shades, helmet, jacket, pants, shirt and watch put the texture on
							// their own renderer.
							shadesmesh.renderer.material.mainTexture = texture;
						}
					}
					else if(child.transform.GetChild(j).gameObject.name== "glovesMesh_obj")
					{
						glovesmesh = child.transform.GetChild(j).gameObject;
						string[] tempstringarray = Texturecomponents[glovesmesh.name].Split('#');
						string[] temp_array = tempstringarray[0].Split('_');
						if(int.Parse(temp_array[1])== 0){
							glovesmesh.SetActiveRecursively(false);
						}
						else if(int.Parse(temp_array[1])== 1){
							string texture_path = Resource_path+"gloves/"+tempstringarray[1];
							Texture texture = (Texture)Resources.Load(texture_path);
							for (int k=0;k<glovesmesh.transform.GetChildCount();k++){
								glovesmesh.transform.GetChild(k).renderer.material.mainTexture = texture;
							}
						}
					}
					else if(child.transform.GetChild(j).gameObject.name== "helmetMesh")
					{
						helmetmesh = child.transform.GetChild(j).gameObject;
						string[] tempstringarray = Texturecomponents[helmetmesh.name].Split('#');
						string[] temp_array = tempstringarray[0].Split('_');
						if(int.Parse(temp_array[1])== 0){
							helmetmesh.SetActiveRecursively(false);
						}
						else if(int.Parse(temp_array[1])== 1){
							string texture_path = Resource_path+"helmet/"+tempstringarray[1];
							Texture texture = (Texture)Resources.Load(texture_path);
							helmetmesh.renderer.material.mainTexture = texture;
						}
					}
					else if(child.transform.GetChild(j).gameObject.name== "jacketMesh")
					{
						jacketmesh = child.transform.GetChild(j).gameObject;
						string[] tempstringarray = Texturecomponents[jacketmesh.name].Split('#');
						string[] temp_array = tempstringarray[0].Split('_');
						if(int.Parse(temp_array[1])== 0){
							jacketmesh.SetActiveRecursively(false);
						}
						else if(int.Parse(temp_array[1])== 1){
							string texture_path = Resource_path+"jacket/"+tempstringarray[1];
							Texture texture = (Texture)Resources.Load(texture_path);
							jacketmesh.renderer.material.mainTexture = texture;
						}
					}
					else if(child.transform.GetChild(j).gameObject.name== "kneePadMesh_obj")
					{
						kneepadmesh = child.transform.GetChild(j).gameObject;
						string[] tempstringarray = Texturecomponents[kneepadmesh.name].Split('#');
						string[] temp_array = tempstringarray[0].Split('_');
						if(int.Parse(temp_array[1])== 0){
							kneepadmesh.SetActiveRecursively(false);
						}
						else if(int.Parse(temp_array[1])== 1){
							// Knee pads and the watch load from the same extra folder as the arm
							// pads.
							string texture_path = Resource_path+"extra/"+tempstringarray[1];
							Texture texture = (Texture)Resources.Load(texture_path);
							for(int k=0;k<kneepadmesh.transform.GetChildCount();k++){
								kneepadmesh.transform.GetChild(k).renderer.material.mainTexture = texture;
							}
						}
					}
					else if(child.transform.GetChild(j).gameObject.name== "pantsMesh")
					{
						pantsmesh = child.transform.GetChild(j).gameObject;
						string[] tempstringarray = Texturecomponents[pantsmesh.name].Split('#');
						string[] temp_array = tempstringarray[0].Split('_');
						if(int.Parse(temp_array[1])== 0){
							pantsmesh.SetActiveRecursively(false);
						}
						else if(int.Parse(temp_array[1])== 1){
							string texture_path = Resource_path+"pants/"+tempstringarray[1];
							Texture texture = (Texture)Resources.Load(texture_path);
							pantsmesh.renderer.material.mainTexture = texture;
						}
					}
					else if(child.transform.GetChild(j).gameObject.name== "shirtMesh")
					{
						shirtmesh = child.transform.GetChild(j).gameObject;
						string[] tempstringarray = Texturecomponents[shirtmesh.name].Split('#');
						string[] temp_array = tempstringarray[0].Split('_');
						if(int.Parse(temp_array[1])== 0){
							shirtmesh.SetActiveRecursively(false);
						}
						else if(int.Parse(temp_array[1])== 1){
							string texture_path = Resource_path+"shirt/"+tempstringarray[1];
							Texture texture = (Texture)Resources.Load(texture_path);
							shirtmesh.renderer.material.mainTexture = texture;
						}
					}
					else if(child.transform.GetChild(j).gameObject.name== "shoesMesh_obj")
					{
						shoesmesh = child.transform.GetChild(j).gameObject;
						string[] tempstringarray = Texturecomponents[shoesmesh.name].Split('#');
						string[] temp_array = tempstringarray[0].Split('_');
						if(int.Parse(temp_array[1])== 0){
							shoesmesh.SetActiveRecursively(false);
						}
						else if(int.Parse(temp_array[1])== 1){
							string texture_path  = Resource_path+"shoes/"+tempstringarray[1];
							Texture texture = (Texture)Resources.Load(texture_path);
							for (int k=0;k<shoesmesh.transform.GetChildCount();k++){
								shoesmesh.transform.GetChild(k).renderer.material.mainTexture = texture;
							}
						}
					}
					else if(child.transform.GetChild(j).gameObject.name== "watchMesh")
					{
						watchmesh = child.transform.GetChild(j).gameObject;
						string[] tempstringarray = Texturecomponents[watchmesh.name].Split('#');
						string[] temp_array = tempstringarray[0].Split('_');
						if(int.Parse(temp_array[1])== 0){
							watchmesh.SetActiveRecursively(false);
						}
						else if(int.Parse(temp_array[1])== 1){
							string texture_path = Resource_path+"extra/"+tempstringarray[1];
							Texture texture = (Texture)Resources.Load(texture_path);
							watchmesh.renderer.material.mainTexture = texture;
						}
					}
				}
			}
			else if(child.name=="Helmet_base_wear"){
				// This copies whatever texture helmetMesh has, so Customisation_Grp must come
				// earlier among the children than this object. If helmetmesh was never found, the
				// access throws. If the helmet flag was 0, the mesh's existing texture is copied.
				second_helmet = child.transform.gameObject;
				second_helmet.renderer.material.mainTexture = helmetmesh.renderer.material.mainTexture;
			}
		}
		
	}

}
