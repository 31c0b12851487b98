/*
 * Starting this attack only begins aiming; the shared aiming system later calls Shoot once a
 * living troop is clicked.
 */
using UnityEngine;

public abstract class AimAttack : Attack
{
    public override void StartAttack(Companion attacker, float attackMultiplier, int overdriveToConsume)
    {
        AimAttackSystem.MyInstance.StartAiming(attacker, attackMultiplier, overdriveToConsume, this);
    }

    public abstract void Shoot(Companion attacker, float attackMultiplier, int overdriveToConsume, Troop target);
}
