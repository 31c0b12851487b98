/*
 * The serializable root of a save file, bundling profile, player and event data with the save path
 * that was current when it was built. The events list starts empty so SaveEvents can append to it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

[System.Serializable]
public class SaveData
{
    public string MyContinuePath{
        get; set;
    }

    public ProfileData MyProfileData{
        get; set;
    }

    public PlayerData MyPlayerData{
        get; set;
    }

    public List<EventData> MyEvents{
        get; set;
    }
    
    public SaveData(){
        MyContinuePath = GameManager.MyInstance.GetCurrentSavePath();
        MyEvents = new List<EventData>();
    }
}
