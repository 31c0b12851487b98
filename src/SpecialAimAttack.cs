/*
 * Aim attack that first shows a special-attack popup with its own sprite and animation.
 */
using UnityEngine;

public class SpecialAimAttack : AimAttack
{
    [SerializeField]
    private Sprite attackSprite;

    [SerializeField]
    private RuntimeAnimatorController attackAnimationController;

    public override void Shoot(Companion attacker, float attackMultiplier, int overdriveToConsume, Troop target)
    {
        AttackPopup attackPopup = PopUpSystem.MyInstance.GetPopUp("SpecialAttackPopup") as AttackPopup;
        // Damage, sound and camera shake happen in the popup's callback, so the hit lands only
        // when the popup invokes it.
        attackPopup.StartPopUp(attackSprite, attackAnimationController, () =>
            {
                SFXManager.MyInstance.PlaySound("sniper");
                CameraShake.MyInstance.Shake(0.5f, 0.05f);

                attacker.Attack(target, attackMultiplier, overdriveToConsume);
            }
        );
    }
}
