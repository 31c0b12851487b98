using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  Companion object.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class Companion : Battleble
{
    /// <summary>
    /// The party UI
    /// </summary>
    public GameObject partyUI;

    /// <summary>
    /// The companions habilities.
    /// </summary>
    public List<UIHability> habilities = new List<UIHability>();

    /// <summary>
    /// The halo game object.
    /// </summary>
    [SerializeField]
    private GameObject halo;
    /// <summary>
    /// The halo particle system.
    /// </summary>
    [SerializeField]
    private ParticleSystem haloPS;

    public void SetHaloEnabled(bool haloEnabled)
    {
        halo.SetActive(haloEnabled);

        if (haloEnabled)
        {
            haloPS.Play();
        }
		else if(haloPS.isPlaying)
		{
			haloPS.Stop();
		}
    }

    /// <summary>
    /// Setups the specified is enabled.
    /// </summary>
    /// <param name="isEnabled"> Is es.</param>
    /// <param name="spot"></param>
    /// <param name="objectName"> Name of object.</param>
    public void Setup(bool isEnabled, bool haloEnabled, Spot spot, string objectName)
    {
        this.SetEnabled(isEnabled);

        MySpot = spot;

        transform.position = MySpot.transform.position;

        this.name = objectName;

        this.SetHaloEnabled(haloEnabled);
    }

    /// <summary>
    /// Sets the enabled.
    /// </summary>
    /// <param name="isEnabled">if set to <c>true</c> [is enabled].</param>
    public override void SetEnabled(bool isEnabled)
    {
        this.GetComponent<SpriteRenderer>().enabled = isEnabled;
        SetHaloEnabled(isEnabled);
    }
}
