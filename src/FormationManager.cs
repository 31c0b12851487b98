/*
 * Lazily found singleton holding the player and enemy formation lists and the front and back hit
 * percentages that Spot reads. Each getter returns the first formation in its list.
 */
using UnityEngine;

public class FormationManager : MonoBehaviour
{
    private static FormationManager instance;

    public static FormationManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<FormationManager>();
            }

            return instance;
        }
    }

    [SerializeField]
    private Formation[] player;

    [SerializeField]
    private Formation[] enemy;

    public float frontHitPercent = 70;
    public float backHitPercent = 30;

    public Formation GetPlayerFormation()
    {
        return player[0];
    }

    public Formation GetEnemyFormation()
    {
        return enemy[0];
    }
}
