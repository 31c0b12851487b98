/*
 * Turns the first effect in a post-processing volume's profile on or off. It is reached through a
 * scene instance that is looked up the first time it is needed.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class LightningManager : MonoBehaviour
{
    private static LightningManager instance;
    public static LightningManager MyInstance
    {
        get 
        { 
            if(instance == null)
            {
                instance = FindObjectOfType<LightningManager>();
            }

            return instance; 
        }
    }

    [SerializeField] private GameObject postProcessObj;

    public void SetPostprocess(bool active)
    {
        PostProcessProfile profile = postProcessObj.GetComponent<PostProcessVolume>().profile;
        // Needs at least one setting in the profile, and which effect sits at index 0 depends on
        // the profile's order.
        profile.settings[0].active = active;
    }
}
