using UnityEngine;

/// <summary>
///  Enemy troop.
/// </summary>
public class Troop : Battleble
{
    /// <summary>
    /// The health bar prefab
    /// </summary>
    [Header("Health bar setup")]
    [SerializeField]
    private GameObject healthBarPf;

    /// <summary>
    /// The health bar object
    /// </summary>
    private GameObject healthBarObj;

    /// <summary>
    /// My health bar
    /// </summary>
    private HealthBar healthBar;

    /// <summary>
    /// The health bar offset
    /// </summary>
    [SerializeField]
    private Vector2 HealthBarOffset;

    /// <summary>
    /// The attack bar prefab
    /// </summary>
    [Header("Attack bar setup")]
    [SerializeField]
    private GameObject attackBarPf;

    /// <summary>
    /// The attack bar object
    /// </summary>
    private GameObject attackBarObj;

    /// <summary>
    /// My attack bar
    /// </summary>
    private AttackBar attackBar;

    /// <summary>
    /// The attack bar offset
    /// </summary>
    [SerializeField]
    private Vector2 attackBarOffset;

    /// <summary>
    /// Gets my health bar.
    /// </summary>
    /// <value>
    /// My health bar.
    /// </value>
    public GameObject MyHealthBar
    {
        get { return healthBarObj; }
    }

    /// <summary>
    /// Gets my attack bar.
    /// </summary>
    /// <value>
    /// My attack bar.
    /// </value>
    public GameObject MyAttackBar
    {
        get { return attackBarObj; }
    }

    /// <summary>
    /// Sets the enabled.
    /// </summary>
    /// <param name="isEnabled">if set to <c>true</c> [is enabled].</param>
    public override void SetEnabled(bool isEnabled)
    {
        this.GetComponent<SpriteRenderer>().enabled = isEnabled;
    }

    /// <summary>
    /// Setups the specified is enabled.
    /// </summary>
    /// <param name="isEnabled">Is enabled.</param>
    /// <param name="spot"></param>
    /// <param name="objectName">Name of the object.</param>
    public void Setup(bool isEnabled, Spot spot, string objectName)
    {
        this.SetEnabled(isEnabled);

        MySpot = spot;

        transform.position = MySpot.transform.position;

        this.name = objectName;

        InitHealthBar();
        InitAttackBar();
    }

    /// <summary>
    /// Inits the health bar.
    /// </summary>
    private void InitHealthBar()
    {
        healthBarObj = GameTools.MyInstance.InstantiateObject(healthBarPf, new Vector3(HealthBarOffset.x, HealthBarOffset.y, 0), transform);

        healthBarObj.transform.localPosition = new Vector3(HealthBarOffset.x, HealthBarOffset.y, 0);

        healthBarObj.name = "Health bar";

        healthBar = healthBarObj.GetComponent<HealthBar>();
        healthBar.Setup(GetComponent<HealthManager>());
    }

    /// <summary>
    /// Inits the attack bar.
    /// </summary>
    private void InitAttackBar()
    {
        attackBarObj = GameTools.MyInstance.InstantiateObject(attackBarPf, new Vector3(attackBarOffset.x, attackBarOffset.y, 0), transform);

        attackBarObj.transform.localPosition = new Vector3(attackBarOffset.x, attackBarOffset.y, 0);

        attackBarObj.name = "attack bar";

        attackBar = attackBarObj.GetComponent<AttackBar>();
        attackBar.Setup(this);
    }

    /// <summary>
    /// Called when [enemy death].
    /// </summary>
    public void Die()
    {
        Destroy(MyHealthBar);
        Destroy(MyAttackBar);
    }

    public void StartAttacking()
    {
        MyAttackBar.GetComponent<AttackBar>().SetEnable(true);
    }

    public void StopAttacking()
    {
        MyAttackBar.GetComponent<AttackBar>().SetEnable(false);
    }
}
