/*
 * Loads a bike model and its effect prefabs from Resources at runtime and attaches them to the
 * player. One instance is kept in a static field set in Awake. loadbike sets the player's basic
 * bike type, then calls loadprefab to spawn and parent the bike, two dust emitters and a nitro
 * emitter, and finally installs the animation set for the bike code. JohnPlayer.johnPlayer must
 * already be set when loadbike runs.
 */
using UnityEngine;

public class JohnBikeCustomManager : MonoBehaviour
{
    public static JohnBikeCustomManager _jbikecustom;

    public JohnBikeCustomManager()
    {
    }

    private void Awake()
    {
        // Only the first instance to wake is stored; later instances leave the static field
        // unchanged.
        if (_jbikecustom == null)
        {
            _jbikecustom = this;
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void loadbike(string basic, string bike, string bikename, GameObject bike_obj, GameObject dust_obj, GameObject dust1_obj, GameObject nitro_obj) 
    {
        // Any string other than the two listed leaves the player's basic type as it was.
        switch (basic)
        {
            case "RAJPUTANA":
                JohnPlayer.johnPlayer._basicBikeTypes = JohnPlayer.BASIC_BIKE_TYPES.RAJPUTANA;
            break;
            case "SPORT":
                JohnPlayer.johnPlayer._basicBikeTypes = JohnPlayer.BASIC_BIKE_TYPES.SPORTS;
            break;
        }

        string str_dust = "Particles/dust_001";
        string str_nitro = "Particles/Fire_Pup";

        // For example, bikename "CBR" loads the Resources path "IBikes/CBRB".
        string str_name = "IBikes/"+bikename+"B";

        loadprefab(str_name, bike_obj, str_dust, str_nitro, dust_obj, dust1_obj, nitro_obj);

        // This runs after the prefab is spawned, and an unknown bike code installs no animations.
        switch (bike)
        {
            case "RAJ_MID":
                JohnPlayer.johnPlayer.Install_Animations_RAJPUTANA_MID();
                break;
            case "NINJA":
                JohnPlayer.johnPlayer.Install_Animations_NINJA();
                break;
            case "RAJ_SHORT":
                JohnPlayer.johnPlayer.Install_Animations_RAJPUTANA_SHORT();
                break;
            case "RAJ_LONG":
                JohnPlayer.johnPlayer.Install_Animations_RAJPUTANA_LONG();
                break;
            case "CBR":
                JohnPlayer.johnPlayer.Install_Animations_CBR();
                break;
            case "VMAX":
                JohnPlayer.johnPlayer.Install_Animations_VMAX();
                break;
        }
    }

    public void loadprefab(string bike_path, GameObject b_obj, string dust_path, string nitro_path, GameObject dust, GameObject dust1, GameObject nitro) 
    {
        //bike
        b_obj = Instantiate(Resources.Load(bike_path), JohnPlayer.johnPlayer.transform.position, Quaternion.identity) as GameObject;
        // Parenting to the player makes the bike follow the player's transform.
        b_obj.transform.parent = JohnPlayer.johnPlayer.transform;

        dust = Instantiate(Resources.Load(dust_path), JohnPlayer.johnPlayer.transform.position, Quaternion.identity) as GameObject;
        // The effect mount points are found by child index: under the bike's first child, indexes
        // 0, 2 and 3 each lead through their first child to a mount. A prefab with a different
        // hierarchy throws or misplaces the effects.
        dust.transform.parent = b_obj.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform;
        // Each effect starts with emission turned off.
        dust.particleEmitter.emit = false;

        dust1 = Instantiate(Resources.Load(dust_path), JohnPlayer.johnPlayer.transform.position, Quaternion.identity) as GameObject;
        dust1.transform.parent = b_obj.transform.GetChild(0).transform.GetChild(2).transform.GetChild(0).transform;
        dust1.particleEmitter.emit = false;

        nitro = Instantiate(Resources.Load(nitro_path), JohnPlayer.johnPlayer.transform.position, Quaternion.identity) as GameObject;
        nitro.transform.parent = b_obj.transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).transform;
        nitro.particleEmitter.emit = false;
    }
}
