using UnityEngine;

public abstract class Bar : MonoBehaviour
{
    /// <summary>
    /// The bar
    /// </summary>
    protected Transform bar;

    /// <summary>
    /// The minimum health percentage to flash
    /// </summary>
    [Header("Flash settings")]
    [SerializeField]
    private int minHealthPercentageToFlash;

    /// <summary>
    /// The flash counter
    /// </summary>
    private int flashCounter = 1;

    /// <summary>
    /// The default color
    /// </summary>
    private Color defaultColor;

    /// <summary>
    /// The flashing in
    /// </summary>
    private bool flashingIn;

    /// <summary>
    /// The color change duration
    /// </summary>
    [SerializeField]
    private int colorChangedDuration;

    /// <summary>
    /// The color change duration counter
    /// </summary>
    private int colorChangedDurationCounter;

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    public virtual void Awake()
    {
        defaultColor = transform.Find("Bar").transform.Find("BarSprite").GetComponent<SpriteRenderer>().color;
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    public virtual void Update()
    {
        Flash();
    }

    /// <summary>
    /// Flashes this instance.
    /// </summary>
    public void Flash()
    {
        if (bar.localScale.x * 100 <= minHealthPercentageToFlash)
        {
            if (flashCounter % colorChangedDuration == 0)
            {
                if (flashingIn)
                {
                    bar.GetComponentInChildren<SpriteRenderer>().color = Color.white;
                    flashingIn = false;
                }
                else
                {
                    bar.GetComponentInChildren<SpriteRenderer>().color = defaultColor;
                    flashingIn = true;
                }
            }
            flashCounter++;
        }
        else
        {
            if (flashCounter != 0)
            {
                bar.GetComponentInChildren<SpriteRenderer>().color = defaultColor;

                flashCounter = 0;
                colorChangedDurationCounter = 0;
            }
        }
    }
}
