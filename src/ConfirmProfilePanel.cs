/*
 * Holds a yes/no confirmation prompt, reached through a scene instance that is looked up the first
 * time it is needed. Callers set the title and both click handlers with SetComponents, then show
 * or hide the prompt with Fade, which flips its attached Fadeable.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public class ConfirmProfilePanel : MonoBehaviour
{
    private static ConfirmProfilePanel instance;
    public static ConfirmProfilePanel MyInstance
    {
        get 
        { 
            if(instance == null)
            {
                instance = FindObjectOfType<ConfirmProfilePanel>();
            }

            return instance; 
        }
    }

    [SerializeField] private TMP_Text title;
    [SerializeField] private Button yesButton;
    [SerializeField] private Button noButton;

    public void SetComponents(string title, UnityAction onYes, UnityAction onNo)
    {
        this.title.text = title;

        // Clearing first makes each call replace the earlier handlers instead of adding to them,
        // so a click runs only the latest action.
        yesButton.onClick.RemoveAllListeners();
        yesButton.onClick.AddListener(onYes);

        noButton.onClick.RemoveAllListeners();
        noButton.onClick.AddListener(onNo);
    }

    public void Fade()
    {
        gameObject.GetComponent<Fadeable>().Fade(null, null);
    }
}
