using UnityEngine;

/// <summary>
///  Manage stamina of the character.
/// </summary>
[RequireComponent(typeof(HealthManager))]
public class StaminaManager : MonoBehaviour
{
    /// <summary>
    /// The start stamina
    /// </summary>
    [SerializeField]
    private int startStamina;

    /// <summary>
    /// The stamina
    /// </summary>
    private int stamina;

    /// <summary>
    /// My health manager
    /// </summary>
    private HealthManager healthManager;


    /// <summary>
    /// Gets or sets my stamina.
    /// </summary>
    /// <value>
    /// My stamina.
    /// </value>
    public int MyStamina
    {
        get => stamina;
        set => stamina = value;
    }

    /// <summary>
    /// Called when [awake].
    /// </summary>
    private void Awake()
    {
        healthManager = GetComponent<HealthManager>();
        stamina = startStamina;
    }
    
    /// <summary>
    /// Gains the stamina.
    /// </summary>
    /// <param name="amount">The amount.</param>
    public void GainStamina(int amount)
    {
        stamina += amount;
        healthManager.UpdateStaminaHealth(stamina);
    }

    /// <summary>
    /// Removes the stamina.
    /// </summary>
    /// <param name="amount">The amount.</param>
    public void RemoveStamina(int amount)
    {
        stamina -= amount;

        if (stamina < 0)
        {
            stamina = 0;
        }

        healthManager.UpdateStaminaHealth(stamina);
    }
}
