/*
 * Ability button owned by a Companion. A click plays a tick sound. If the ability is available and
 * the owner has enough overdrive, the click also starts the attack and locks the button until its
 * HabilityCover countdown ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHability : UIButton
{
    [SerializeField]
    private HabilityInfo info;

    private Button button;

    private HabilityCover cover;
    private bool available = true;

    [SerializeField]
    private Attack attack;

    private Companion owner;

    private GameObject holder;

    /// <summary>
    /// HabilityCover reads this in its Awake as the countdown length.
    /// </summary>
    public float cooldown = 10f;

    [SerializeField]
    private float attackMultiplier = 1;

    [SerializeField]
    private int overdriveCost;

    private void Awake()
    {
        button = GetComponent<Button>();
        cover = transform.Find("Cover").GetComponent<HabilityCover>();
        owner = GetComponentInParent<Companion>();
        // The original parent is kept so ReturnToOwner can move the button back after
        // HabilitiesHolder reparents it.
        holder = transform.parent.gameObject;
    }

    private void Start()
    {
        button.onClick.AddListener(() => { SFXManager.MyInstance.PlaySound("tick"); });
        button.onClick.AddListener(StartHability);
    }

    private void StartHability()
    {
        if (available && owner.GetComponent<OverdriveManager>().HasEnoughOverdrive(overdriveCost))
        {
            attack.StartAttack(owner,attackMultiplier, overdriveCost);
            available = false;
            cover.StartCountdown(() =>
            {
                available = true;
            });
        }
    }

    public void ReturnToOwner()
    {
        transform.parent = holder.transform;
        FormatTransform(transform);
    }

    /// <summary>
    /// Sets the local z to zero and resets this object's scale to one, as
    /// HabilitiesHolder.FormatTransform does.
    /// </summary>
    public void FormatTransform(Transform transform)
    {
        transform.transform.localPosition = new Vector3(transform.transform.localPosition.x, transform.transform.localPosition.y, 0);
        gameObject.transform.localScale = Vector3.one;
    }

}
