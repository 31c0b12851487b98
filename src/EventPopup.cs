/*
 * Shows a text message using the shared pop-up fade sequence.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;

public class EventPopup : PopUp
{
    [SerializeField] TMP_Text TMPText;

    public void StartPopUp(string text, UnityAction onComplete)
    {
        TMPText.text = text;
        ShowPopUp(onComplete);
    }
}
