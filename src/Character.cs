using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  Parent class of Player and companions.
/// </summary>
/// <seealso cref="UnityEngine.MonoBehaviour" />
public abstract class Character : MonoBehaviour
{

    /// <summary>
    /// Profile of the character
    /// </summary>
    public CharacterProfile MyProfile;

    /// <summary>
    /// The container of characters
    /// </summary>
    [SerializeField]
    protected GameObject container;

    /// <summary>
    /// Called when [awake].
    /// </summary>
    private void Awake()
    {
        AddCharacters();
    }

    /// <summary>
    /// Adds the characters.
    /// </summary>
    public abstract void AddCharacters();

    /// <summary>
    /// The characters prefabs
    /// </summary>
    [SerializeField]
    protected List<GameObject> charactersPf = new List<GameObject>();

    /// <summary>
    /// The characters
    /// </summary>
    public List<GameObject> characters = new List<GameObject>();
}
