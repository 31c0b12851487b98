using UnityEngine;

/// <summary>
///  Parent class for battle objects.
/// </summary>
public abstract class Battleble : MonoBehaviour
{
    /// <summary>
    /// The profile
    /// </summary>
    public CharacterProfile profile;

    /// <summary>
    /// The damage popup pf
    /// </summary>
    public GameObject damagePopupPf;

    /// <summary>
    /// The spot
    /// </summary>
    private Spot spot;

    /// <summary>
    /// Gets or sets my spot.
    /// </summary>
    /// <value>
    /// My spot.
    /// </value>
    public Spot MySpot
    {
        get => spot;
        set => spot = value;
    }

    /// <summary>
    /// Sets if this battle object is enabled.
    /// </summary>
    /// <param name="isEnabled"></param>
    public abstract void SetEnabled(bool isEnabled);

    public void Attack(Battleble objective, float attackMultiplier, int overdriveToConsume)
    {
        HealthManager objectiveHealth = objective.GetComponent<HealthManager>();

        int totalAttack = (int)(this.GetComponent<AttackManager>().MyCurrentAttack * attackMultiplier);
        if (objectiveHealth.IsAlive)
        {
            if (this.GetComponent<OverdriveManager>() != null)
            {
                this.GetComponent<OverdriveManager>().ConsumeOverdrive(overdriveToConsume);
            }
            BattleManager.MyInstance.instantiateDmgPopup(1, 1, objectiveHealth.GetRealDamage(totalAttack), objective.transform, Color.red, 3);
            objectiveHealth.Damage(totalAttack);
        }
    }
}
