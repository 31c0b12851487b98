/*
 * Formation slot that takes its hit percentage from FormationManager in Awake, based on its
 * position. A front slot gets frontHitPercent, a back slot gets backHitPercent, and any other
 * position keeps 0 until MyHitPercent is set.
 */
using UnityEngine;

public class Spot : MonoBehaviour
{
    [SerializeField]
    private FormationPos pos;

    private float hitPercent;

    public float MyHitPercent
    {
        get { return hitPercent; }
        set { hitPercent = value; }
    }

    public FormationPos MyPos { get => pos; }

    private void Awake()
    {
        switch (pos)
        {
            case FormationPos.front:
                hitPercent = FormationManager.MyInstance.frontHitPercent;
                break;
            case FormationPos.back:
                hitPercent = FormationManager.MyInstance.backHitPercent;
                break;
            default:
                break;
        }
    }
}
