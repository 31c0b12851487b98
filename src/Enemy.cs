/*
 * Character that can be marked defeated and carries a dialogue for that state. Its AddCharacters
 * creates each troop prefab at the enemy's local position under container, disables it and records
 * it.
 */
using UnityEngine;

public class Enemy : Character
{
    private bool isDefeated = false;
    [SerializeField]
    private DialogueBase defeatedDialogue;

    public bool IsDefeated { get => isDefeated; set => isDefeated = value; }
    public DialogueBase MyDefeatedDialogue { get => defeatedDialogue; set => defeatedDialogue = value; }

    public override void AddCharacters()
    {
        foreach (var item in charactersPf)
        {
            GameObject character = GameTools.MyInstance.InstantiateObject(item, transform.localPosition, container.transform);
            character.GetComponent<Troop>().SetEnabled(false);
            characters.Add(character);
        }
    }
}
