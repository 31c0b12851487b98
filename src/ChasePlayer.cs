/*
 * Trigger zone that starts its parent EnemyAI chasing when an object tagged Player enters and, if
 * limitedChasing is set, stops the chase when it leaves.
 */
using UnityEngine;

public class ChasePlayer : MonoBehaviour
{
    [SerializeField]
    private bool limitedChasing = true;

    private EnemyAI AI;

    private void Awake()
    {
        AI = GetComponentInParent<EnemyAI>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            AI.BeginChase();
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Player") && limitedChasing)
        {
            AI.EndChase();
        }
    }
}
