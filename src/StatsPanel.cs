/*
 * Displays a character icon and five stats, each written as its fixed label, a space and the
 * number; e.g. attack 12 becomes "ATK 12".
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StatsPanel : MonoBehaviour
{
    [SerializeField]
    private Image icon;

    [SerializeField]
    private TMP_Text attackText;

    [SerializeField]
    private TMP_Text defenseText;

    [SerializeField]
    private TMP_Text staminaText;

    [SerializeField]
    private TMP_Text strengthText;

    [SerializeField]
    private TMP_Text agilityText;

    public void UpdateComponents(Sprite icon, int atk, int def, int sta, int stre, int agi)
    {
        this.icon.sprite = icon;

        attackText.text = "ATK " + atk.ToString();

        defenseText.text = "DEF " + def.ToString();

        // Stamina and strength use the labels "FOR" and "FUE" exactly as written.
        staminaText.text = "FOR " + sta.ToString();

        strengthText.text = "FUE " + stre.ToString();

        agilityText.text = "AGI " + agi.ToString();
    }
}
