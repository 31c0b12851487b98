using UnityEngine;
using UnityEngine.Events;

/// <summary>
///  Manages the character Health.
/// </summary>
/// <seealso cref="UnityEngine.MonoBehaviour" />
public class HealthManager : MonoBehaviour
{
    /// <summary>
    /// The max base health
    /// </summary>
    private int maxBaseHealth;

    /// <summary>
    /// The stamina health
    /// </summary>
    private int staminaHealth;

    /// <summary>
    /// The defense percentage
    /// </summary>
    private float defensePercentage;

    /// <summary>
    /// The start base health
    /// </summary>
    [SerializeField]
    private int startBaseHealth = 100;

    /// <summary>
    /// My stamina manager
    /// </summary>
    private StaminaManager staminaManager;

    /// <summary>
    /// My defense manager
    /// </summary>
    private DefenseManager defenseManager;

    /// <summary>
    /// if alive
    /// </summary>
    private bool alive = true;

    /// <summary>
    /// The current health
    /// </summary>
    private int currentHealth;

    /// <summary>
    /// The dead health
    /// </summary>
    private int deadHealth;

    /// <summary>
    /// The on death
    /// </summary>
    private UnityAction onDeath;

    public UnityAction onHealthChanged;

    /// <summary>
    /// Gets or sets my current health.
    /// </summary>
    /// <value>
    /// My current health.
    /// </value>
    public int MyCurrentHealth
    {
        get => currentHealth;
        set => currentHealth = value;
    }

    /// <summary>
    /// Gets my max health.
    /// </summary>
    /// <value>
    /// My max health.
    /// </value>
    public int MyMaxHealth
    {
        get => MyMaxBaseHealth + MyStaminaHealth;
    }

    /// <summary>
    /// Gets or sets my max base health.
    /// </summary>
    /// <value>
    /// My max base health.
    /// </value>
    public int MyMaxBaseHealth
    {
        get => maxBaseHealth;
        set => maxBaseHealth = value;
    }

    /// <summary>
    /// Gets or sets my stamina health.
    /// </summary>
    /// <value>
    /// My stamina health.
    /// </value>
    public int MyStaminaHealth
    {
        get => staminaHealth;
        set => staminaHealth = value;
    }

    /// <summary>
    /// Gets a value indicating whether this instance is alive.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is alive; otherwise, <c>false</c>.
    /// </value>
    public bool IsAlive
    {
        get => alive;
        set => alive = value;
    }

    /// <summary>
    /// Gets or sets my defense percentage.
    /// </summary>
    /// <value>
    /// My defense percentage.
    /// </value>
    public float MyDefensePercentage
    {
        get => defensePercentage;
        set => defensePercentage = value;
    }

    /// <summary>
    /// Awakes this instance.
    /// </summary>
    public void Awake()
    {
        MyMaxBaseHealth = startBaseHealth;

        if (GetComponent<Companion>() != null)
        {
            deadHealth = 1;
        }
        else
        {
            deadHealth = 0;
        }
    }

    /// <summary>
    /// Called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    private void Start()
    {
        staminaManager = GetComponent<StaminaManager>();
        defenseManager = GetComponent<DefenseManager>();

        UpdateStaminaHealth(staminaManager.MyStamina);
        UpdateDefensePercent(defenseManager.MyDefense);

        MyCurrentHealth = MyMaxHealth;
    }

    /// <summary>
    /// The damage method.
    /// </summary>
    /// <param name="dmg"></param>
    public void Damage(int dmg)
    {
        if (IsAlive && MyCurrentHealth > 0)
        {
            if (defensePercentage > .8f)
            {
                defensePercentage = .8f;
            }
            MyCurrentHealth -= (int)Mathf.Ceil(dmg * (1 - MyDefensePercentage));

            if (MyCurrentHealth <= 0)
            {
                Die();
            }

            onHealthChanged?.Invoke();
        }
    }

    /// <summary>
    /// Gets the real damage.
    /// </summary>
    /// <param name="dmg">The DMG parameter.</param>
    /// <returns></returns>
    public int GetRealDamage(int dmg)
    {
        int realDmg = dmg;

        if (realDmg > MyCurrentHealth)
        {
            realDmg = MyCurrentHealth;
        }

        return realDmg;
    }

    /// <summary>
    /// The heal method
    /// </summary>
    /// <param name="healAmount"></param>
    public void Heal(int healAmount)
    {
        MyCurrentHealth += healAmount;

        if (MyCurrentHealth > MyMaxHealth)
        {
            MyCurrentHealth = MyMaxHealth;
        }

        onHealthChanged?.Invoke();
    }

    /// <summary>
    /// When the character dies.
    /// </summary>
    public void Die()
    {
        MyCurrentHealth = deadHealth; //In case of companion, dead health is 1, otherwise 0

        if (GetComponent<Animator>() != null)
        {
            GetComponent<Animator>().SetBool("Dead", true);
        }

        IsAlive = false;

        onDeath?.Invoke();
    }

    /// <summary>
    /// Updates the stamina health.
    /// </summary>
    /// <param name="stamina">The stamina to calculate the stamina health.</param>
    public void UpdateStaminaHealth(int stamina)
    {
        MyStaminaHealth = (stamina * MyMaxBaseHealth / 200);
    }

    /// <summary>
    /// Sets the on death action.
    /// </summary>
    /// <param name="onDeath">The on death action.</param>
    public void SetOnDeathAction(UnityAction onDeath)
    {
        this.onDeath = onDeath;
    }

    /// <summary>
    /// Gets the health percent.
    /// </summary>
    /// <returns></returns>
    public float GetHealthPercent()
    {
        return currentHealth / (float)MyMaxHealth;
    }

    /// <summary>
    /// Updates the defense percent.
    /// </summary>
    /// <param name="defense">The defense.</param>
    public void UpdateDefensePercent(int defense)
    {
        MyDefensePercentage = defense / 200f;

        if (MyDefensePercentage > .8f)
        {
            MyDefensePercentage = .8f;
        }
    }
}
