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
            GameObject temp = GameTools.MyInstance.InstantiateObject(charac, transform.localPosition, container.transform);
            temp.GetComponent<Companion>().SetEnabled(false);
            characters.Add(temp);
        }
    }
}
