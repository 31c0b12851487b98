using UnityEngine;

/// <summary>
/// Attack manager class to manage attack of the characters.
/// </summary>
/// <seealso cref="UnityEngine.MonoBehaviour" />
public class AttackManager : MonoBehaviour
{
    /// <summary>
    /// The attack rate
    /// </summary>
    public int attackRate = 5;

    /// <summary>
    /// The start base attack
    /// </summary>
    [SerializeField]
    private int startBaseAttack = 10;

    /// <summary>
    /// Gets my current attack.
    /// </summary>
    /// <value>
    /// My current attack.
    /// </value>
    public int MyCurrentAttack
    {
        get => baseAttack + strengthAttack;
    }

    /// <summary>
    /// Gets or sets my base attack.
    /// </summary>
    /// <value>
    /// My base attack.
    /// </value>
    public int MyBaseAttack
    {
        get => baseAttack;
        set => baseAttack = value;
    }

    /// <summary>
    /// Gets or sets my strength attack.
    /// </summary>
    /// <value>
    /// My strength attack.
    /// </value>
    public int MyStrengthAttack
    {
        get => strengthAttack;
        set => strengthAttack = value;
    }

    /// <summary>
    /// The base attack
    /// </summary>
    private int baseAttack;

    /// <summary>
    /// The strength attack
    /// </summary>
    private int strengthAttack;

    /// <summary>
    /// My strength manager
    /// </summary>
    private StrengthManager strengthManager;

    /// <summary>
    /// Called when [awake].
    /// </summary>
    private void Awake()
    {
        MyBaseAttack = startBaseAttack;
    }

    /// <summary>
    /// Called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    private void Start()
    {
        strengthManager = GetComponent<StrengthManager>();
        UpdateStrengthAttack(strengthManager.MyStrength);
    }

    /// <summary>
    /// Updates the strength attack.
    /// </summary>
    /// <param name="strength">The strength.</param>
    public void UpdateStrengthAttack(int strength)
    {
        MyStrengthAttack = (strength * MyBaseAttack) / 200;
    }
}
