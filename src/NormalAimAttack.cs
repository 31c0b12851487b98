/*
 * Aim attack that plays a gun sound and deals the attacker's damage to the target immediately.
 */
using UnityEngine;

public class NormalAimAttack : AimAttack
{
    public override void Shoot(Companion attacker, float attackMultiplier, int overdriveToConsume, Troop target)
    {
        SFXManager.MyInstance.PlaySound("gun");
        attacker.Attack(target, attackMultiplier, overdriveToConsume);
    }
}
