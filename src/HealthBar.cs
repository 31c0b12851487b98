using UnityEngine;
using UnityEngine.Events;

/// <summary>
///  Health bar.
/// </summary>
/// <seealso cref="Bar" />
public class HealthBar : Bar
{
    private HealthManager healthManager;

    public UnityAction onHealthChanged;

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Setups the specified manager.
    /// </summary>
    /// <param name="healthManager">The health manager.</param>
    public void Setup(HealthManager healthManager)
    {
        this.healthManager = healthManager;
        bar = transform.Find("Bar");
        healthManager.onHealthChanged += HealthManager_OnHealthChanged;
    }

    /// <summary>
    /// Called when [health changed].
    /// </summary>
    private void HealthManager_OnHealthChanged()
    {
        bar.localScale = new Vector3(healthManager.GetHealthPercent(), 1, 1);
    }

    private void OnDestroy()
    {
        healthManager.onHealthChanged -= HealthManager_OnHealthChanged;
    }
}
