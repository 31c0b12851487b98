/*
 * Asset holding an ability's display name and description.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Hability", menuName = "Hability")]
public class HabilityInfo : ScriptableObject
{
    public string MyName;
    [TextArea(4, 1)]
    public string MyDescription;
}
