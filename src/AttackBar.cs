using UnityEngine;

/// <summary>
///  Attack bar to attack the character.
/// </summary>
/// <seealso cref="Bar" />
public class AttackBar : Bar
{
    /// <summary>
    /// The attack rate
    /// </summary>
    private float attackRate = 2f;

    /// <summary>
    /// The attack countdown
    /// </summary>
    private float attackCountdown;

    /// <summary>
    /// My troop
    /// </summary>
    private Troop MyTroop;

    /// <summary>
    /// If the attacker can attack
    /// </summary>
    private bool attacking = false;

    /// <summary>
    /// Setups this instance.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        bar = transform.Find("Bar");
    }

    /// <summary>
    /// Called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    private void Start()
    {
        attackRate = GetComponentInParent<AttackManager>().attackRate;
        attackCountdown = attackRate;
    }

    /// <summary>
    /// Attacks the specified enemy.
    /// </summary>
    /// <param name="enemy">The enemy.</param>
    public void Attack(Battleble enemy)
    {
        MyTroop.Attack(enemy, 1, 0);
        enemy.GetComponent<OverdriveManager>().RecoverOverdrive();
    }

    /// <summary>
    /// Sets the enable.
    /// </summary>
    /// <param name="enable">if set to <c>true</c> [enable].</param>
    public void SetEnable(bool enable)
    {
        attacking = enable;
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    public override void Update()
    {
        base.Update();

        if (attacking && !BattleManager.MyInstance.someoneWon)
        {
            attackCountdown -= Time.deltaTime;
            bar.localScale = new Vector3(attackCountdown / attackRate, 1, 1);

            if (attackCountdown <= 0)
            {
                Attack(BattleManager.MyInstance.GetCompanionBasedOnPercentage());
                attackCountdown = attackRate;
            }
        }
    }

    /// <summary>
    /// Setups the specified troop.
    /// </summary>
    /// <param name="troop">The troop.</param>
    public void Setup(Troop troop)
    {
        MyTroop = troop;
    }
}
