/*
 * Swaps between two helmet objects by toggling their renderers; the first instance becomes the
 * static _helmet.
 */
using UnityEngine;

public class Helmet : MonoBehaviour
{
    public static Helmet _helmet;
    public GameObject Helemet_skinned;
    private GameObject Helmet_secondary;

    private void Awake()
    {
        if (_helmet == null)
        {
            _helmet = this;
        }
    }

    /// <summary>
    /// Shows the skinned helmet and hides the other one; show_helmet does the reverse.
    /// </summary>
    public void hid_helmet()
    {
        this.Helmet_secondary.GetComponent<MeshRenderer>().enabled = false;
        this.Helemet_skinned.GetComponent<SkinnedMeshRenderer>().enabled = true;
    }

    /// <summary>
    /// Must run before show_helmet or hid_helmet, since Helmet_secondary is set only here.
    /// </summary>
    public void LoadHelmets(GameObject skinned, GameObject second_helmet)
    {
        this.Helemet_skinned = skinned;
        this.Helmet_secondary = second_helmet;
    }

    public void show_helmet()
    {
        this.Helmet_secondary.GetComponent<MeshRenderer>().enabled = true;
        this.Helemet_skinned.GetComponent<SkinnedMeshRenderer>().enabled = false;
    }
}
