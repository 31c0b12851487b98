/*
 * Tracks a character's overdrive pool, which starts full, is clamped between zero and the maximum,
 * and raises onOverdriveChanged after each gain or spend.
 */
using UnityEngine;
using UnityEngine.Events;

public class OverdriveManager : MonoBehaviour
{
    [SerializeField]
    private int maxOverdrive;
    private int currentOverdrive;

    /// <summary>
    /// Percent of the maximum recovered per RecoverOverdrive call.
    /// </summary>
    [SerializeField]
    private float overdriveRecoveryRate = 1;

    public UnityAction onOverdriveChanged;

    public int MyMaxOverdrive { get => maxOverdrive; set => maxOverdrive = value; }

    public int MyCurrentOverdrive { get => currentOverdrive; set => currentOverdrive = value; }

    void Awake()
    {
        currentOverdrive = maxOverdrive;
    }

    public void GainOverdrive(int odAmount)
    {
        currentOverdrive += odAmount;

        if (currentOverdrive > maxOverdrive)
        {
            currentOverdrive = maxOverdrive;
        }

        onOverdriveChanged?.Invoke();
    }

    public void ConsumeOverdrive(int odAmount)
    {
        currentOverdrive -= odAmount;

        if (currentOverdrive < 0)
        {
            currentOverdrive = 0;
        }

        onOverdriveChanged?.Invoke();
    }

    /// <summary>
    /// Only compares; it does not spend.
    /// </summary>
    public bool HasEnoughOverdrive(int odToCompare)
    {
        return MyCurrentOverdrive >= odToCompare;
    }

    /// <summary>
    /// Rounds up, so with a maximum of 50 and 1 percent, 50 * 1 / 100 = 0.5 gives 1.
    /// </summary>
    public int GetOverdrivePercentage(float percentage)
    {
        return Mathf.CeilToInt(MyMaxOverdrive * percentage / 100f);
    }

    public void RecoverOverdrive()
    {
        GainOverdrive(GetOverdrivePercentage(overdriveRecoveryRate));
    }
}
