/*
 * A lazily found singleton Player; AddCharacters spawns each companion prefab at the player's
 * local position under the container, switches its Companion off, and records it in the characters
 * list.
 */
using UnityEngine;

public class Player : Character
{
    private static Player instance;

    public static Player MyInstance {
        get {
            if(instance == null)
                instance = FindObjectOfType<Player>();
            return instance;
        }
    }

    public override void AddCharacters(){
        foreach (GameObject charac in charactersPf)
        {
            GameObject character = GameTools.MyInstance.InstantiateObject(charac, transform.localPosition, container.transform);
            character.GetComponent<Companion>().SetEnabled(false);
            characters.Add(character);
        }
    }
}
