/*
 * Plays the "tick" effect on every click of the Button on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButton : MonoBehaviour
{
    protected Button buttonComp;
    private void Start()
    {
        buttonComp = GetComponent<Button>();
        buttonComp.onClick.AddListener(() => { SFXManager.MyInstance.PlaySound("tick"); });
    }
}
