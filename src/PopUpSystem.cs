/*
 * Name-to-pop-up registry filled by PopUp instances as they start.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopUpSystem : MonoBehaviour
{
    static PopUpSystem instance;

    Dictionary<string, PopUp> popUps = new Dictionary<string, PopUp>();
    public static PopUpSystem MyInstance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<PopUpSystem>();
            return instance;
        }
    }

    public void AddPopUp(string name, PopUp popUp)
    {
        // A repeated name is ignored, so the first pop-up registered under a name is kept.
        if (!popUps.ContainsKey(name))
        {
            popUps.Add(name, popUp);
        }
    }
    public void RemovePopUp(string name)
    {
        if (popUps.ContainsKey(name))
        {
            popUps.Remove(name);
        }
    }
    public PopUp GetPopUp(string name)
    {
        if (popUps.ContainsKey(name))
        {
            return popUps[name];
        }
        else
        {
            Debug.Log("No existe el popup " + name);
        }
        // Unknown names are logged and return null, so callers must check before use.
        return null;
    }
}
