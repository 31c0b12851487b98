/*
 * Holds a character's defense value, set from the serialized start value when the object wakes.
 */
using UnityEngine;

public class DefenseManager : MonoBehaviour
{
    [SerializeField]
    private int startDefense;

    private int defense;

    public int MyDefense
    {
        get => defense;
        set => defense = value;
    }

    private void Awake()
    {
        defense = startDefense;
    }
}
