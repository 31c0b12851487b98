/*
 * Asset holding a dialogue as ordered lines, each pairing a CharacterProfile speaker with the text
 * to type.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New dialogue", menuName = "Normal dialogue")]
public class DialogueBase : ScriptableObject
{
    [Header("Dialogue Information: ")]
    public Info[] dialogueInfo;

    [System.Serializable]
    public class Info
    {
        public CharacterProfile character;

        [TextArea(4,8)]
        public string myText;
    }
}
