using UnityEngine;

/// <summary>
/// Place in the world that is used in a battle.
/// </summary>
/// <seealso cref="UnityEngine.MonoBehaviour" />
public class Formation : MonoBehaviour
{
    /// <summary>
    /// The spots
    /// </summary>
    public Spot[] spots;
}
