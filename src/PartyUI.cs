/*
 * One party member's panel: an icon, a selector, and HP and overdrive sliders with current/max
 * texts. SetComponents fills the panel and subscribes to the change events of the health and
 * overdrive managers. Those events then read the current value again through ChangeHPValue or
 * ChangeODValue, and OnDestroy unsubscribes from both.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PartyUI : MonoBehaviour
{
    public Image icon;
    public Image background;
    public Slider HPSlider;
    public Slider ODSlider;
    public TMP_Text HPText;
    public TMP_Text ODText;

    [SerializeField]
    private GameObject partySelector;

    private HealthManager healthManager;
    private OverdriveManager overdriveManager;

    public void SetEnable(bool enabled)
    {
        partySelector.SetActive(enabled);
        // Enabled members get the selector and a darker grey background (138) than disabled ones
        // (195).
        background.color = enabled ? new Color32(138, 138, 138, 255) : new Color32(195, 195, 195, 255);
    }

    private void SetSliderValues(Slider slider, TMP_Text text, int currentValue, int maxValue)
    {
        slider.maxValue = maxValue;
        slider.value = currentValue;
        // The text is read back from the slider, so it shows the values after the slider's own
        // clamping, e.g. "40/100".
        text.text = slider.value.ToString() + "/" + slider.maxValue.ToString();
    }

    public void SetComponents(string title, Sprite icon, bool enabled, HealthManager healthManager, OverdriveManager overdriveManager)
    {
        // Sets this GameObject's name to the title.
        name = title;
        this.icon.sprite = icon;
        SetEnable(enabled);

        SetSliderValues(HPSlider, HPText, healthManager.MyCurrentHealth, healthManager.MyMaxHealth);
        SetSliderValues(ODSlider, ODText, overdriveManager.MyCurrentOverdrive, overdriveManager.MyMaxOverdrive);
        this.healthManager = healthManager;
        this.overdriveManager = overdriveManager;
        healthManager.onHealthChanged += HealthManager_OnHealthChanged;

        overdriveManager.onOverdriveChanged += OverdriveManager_OnOverdriveChanged;
    }


    public void ChangeHPValue(int HPValue)
    {
        HPSlider.value = HPValue;

        // Negative values are shown as 0, and the text takes its maximum from the manager, e.g.
        // "0/100".
        if (HPSlider.value < 0)
        {
            HPSlider.value = 0;
        }

        HPText.text = HPSlider.value.ToString() + "/" + healthManager.MyMaxHealth;
    }

    public void ChangeODValue(int ODValue)
    {
        ODSlider.value = ODValue;

        if (ODSlider.value < 0)
        {
            ODSlider.value = 0;
        }

        ODText.text = ODSlider.value.ToString() + "/" + overdriveManager.MyMaxOverdrive;
    }

    private void OnDestroy()
    {
        // Expects SetComponents to have run, since both managers are dereferenced here.
        healthManager.onHealthChanged -= HealthManager_OnHealthChanged;
        overdriveManager.onOverdriveChanged -= OverdriveManager_OnOverdriveChanged;
    }

    private void HealthManager_OnHealthChanged()
    {
        ChangeHPValue(healthManager.MyCurrentHealth);
    }

    private void OverdriveManager_OnOverdriveChanged()
    {
        ChangeODValue(overdriveManager.MyCurrentOverdrive);
    }
}
