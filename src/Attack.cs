/*
 * Base for companion attacks, started with a damage multiplier and overdrive cost.
 */
using UnityEngine;

public abstract class Attack : MonoBehaviour
{
    public abstract void StartAttack(Companion attacker, float attackMultiplier, int overdriveToConsume);
}
