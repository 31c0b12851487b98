/*
 * Base class for named pop-ups: registers itself with PopUpSystem on Start and unregisters on
 * destroy.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Fadeable))]
public abstract class PopUp : MonoBehaviour
{
    [SerializeField] string MyName;
    protected Fadeable myFadeable;

    public virtual void Start()
    {
        myFadeable = GetComponent<Fadeable>();
        PopUpSystem.MyInstance.AddPopUp(MyName, this);
    }
    public void ShowPopUp(UnityAction onComplete)
    {
        // Chains two fades; onComplete goes only to the second, so it runs after both.
        UnityAction onFade = () => { myFadeable.Fade(null, onComplete); };
        myFadeable.Fade(null, onFade);
    }

    private void OnDestroy()
    {
        PopUpSystem.MyInstance.RemovePopUp(MyName);
    }
}
