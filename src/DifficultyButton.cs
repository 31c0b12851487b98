/*
 * A difficulty choice button. A click plays a sound, freezes the menu through MenuManager, calls
 * Save with the current save path and this GameObject's name, and disables the button. Hovering
 * fills the shared difficulty tooltip with this button's serialized texts and flips the tooltip's
 * visibility.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using TMPro;

public class DifficultyButton : UIButton, IPointerEnterHandler, IPointerExitHandler
{
    [TextArea(1,4)]
    [SerializeField] private string description;
    [SerializeField] private string gold;
    [SerializeField] private string dmgTaken;
    [SerializeField] private string dmgDealt;
    [SerializeField] private string itemsRate;
    [SerializeField] private bool isLocked;

    void Start()
    {
        buttonComp = GetComponent<Button>();
        buttonComp.onClick.AddListener(delegate
        {
            SFXManager.MyInstance.PlaySound("tick");
            MenuManager.MyInstance.FreezeEnviroment();
            // The GameObject's name is the value passed to Save alongside the path.
            SaveManager.MyInstance.Save(GameManager.MyInstance.GetCurrentSavePath(), name);
            Freeze();
        });
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        MenuManager.MyInstance.difficultyToolip.GetComponent<DifficultyTooltip>().SetTexts(description, gold, dmgTaken, dmgDealt, itemsRate, isLocked);
        // FadeInstantly flips visibility, so this depends on enter and exit arriving in pairs:
        // enter shows the hidden tooltip and exit hides it again.
        MenuManager.MyInstance.difficultyToolip.GetComponent<Fadeable>().FadeInstantly();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        MenuManager.MyInstance.difficultyToolip.GetComponent<DifficultyTooltip>().ClearTexts();
        MenuManager.MyInstance.difficultyToolip.GetComponent<Fadeable>().FadeInstantly();
    }

    public void Freeze()
    {
        buttonComp.interactable = false;
    }
}
