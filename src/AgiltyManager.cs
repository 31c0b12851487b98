using UnityEngine;

/// <summary>
///  Manages the agility of the character.
/// </summary>
/// <seealso cref="UnityEngine.MonoBehaviour" />
public class AgiltyManager : MonoBehaviour
{
    /// <summary>
    /// The start agility
    /// </summary>
    [SerializeField]
    private int startAgility;

    /// <summary>
    /// The agility
    /// </summary>
    private int agility;

    /// <summary>
    /// Gets or sets my agility.
    /// </summary>
    /// <value>
    /// My agility.
    /// </value>
    public int MyAgility
    {
        get => agility;
        set => agility = value;
    }

    /// <summary>
    /// Called when [awake].
    /// </summary>
    private void Awake()
    {
        MyAgility = startAgility;
    }
}
