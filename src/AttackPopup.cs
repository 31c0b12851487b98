/*
 * Slides an attack pop-up to endPos while setting the animator's "Started" flag. Its second
 * movement callback calls onAttack, fades, then clears the flag and snaps back so the pop-up can
 * be reused.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(Image))]
public class AttackPopup : PopUp
{
    [SerializeField] Vector3 endPos;
    Vector3 startPos;
    public override void Start()
    {
        base.Start();
        // Captured once so every run can return to the same spot.
        startPos = transform.localPosition;
    }
    public void StartPopUp(Sprite startSprite, RuntimeAnimatorController animController, UnityAction onAttack)
    {
        Animator myAnimator = GetComponent<Animator>(); myAnimator.runtimeAnimatorController = animController;
        Moveable moveable = GetComponent<Moveable>();
        Fadeable fadeable = GetComponent<Fadeable>();

        fadeable.FadeInstantly();
        moveable.SmoothMovement(endPos, 1f, ()=> { myAnimator.SetBool("Started", true); }, ()=> { 
            onAttack.Invoke();
            fadeable.Fade(null, ()=> { myAnimator.SetBool("Started", false); moveable.MoveInstantly(startPos); });
        });
    }
}
