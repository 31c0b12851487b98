using UnityEngine;

/// <summary>
///  Manages the strength of the character.
/// </summary>
[RequireComponent(typeof(AttackManager))]
public class StrengthManager : MonoBehaviour
{
    /// <summary>
    /// The attack manager
    /// </summary>
    private AttackManager attackManager;

    /// <summary>
    /// The start strength
    /// </summary>
    [SerializeField]
    private int startStrength;

    /// <summary>
    /// The strength
    /// </summary>
    private int strength;

    /// <summary>
    /// Gets or sets my strength.
    /// </summary>
    /// <value>
    /// My strength.
    /// </value>
    public int MyStrength
    {
        get => strength;
        set => strength = value;
    }

    /// <summary>
    /// Called when [awake].
    /// </summary>
    private void Awake()
    {
        attackManager = GetComponent<AttackManager>();
        MyStrength = startStrength;
    }
}
