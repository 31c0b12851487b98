/*
 * Restores a saved game when this component is enabled. It reads the SaveData at the current save
 * path, places the player and main camera at the stored position, and restores the player's facing
 * direction. It then copies each stored event flag onto the EventZone with the same ID. The
 * EventZone array found on enable is the same one later handed to SaveManager when Save is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoadScript : MonoBehaviour {

    private EventZone[] events;

    void OnEnable () {
        events = FindObjectsOfType<EventZone>();

        SaveData data = SaveManager.MyInstance.Load(GameManager.MyInstance.GetCurrentSavePath());

        LoadPlayer(data.MyPlayerData);
        SetCameraPosition(data.MyPlayerData);

        if(data.MyEvents != null && data.MyEvents.Count > 0)
            LoadEvents(data.MyEvents);
    }


    public void Save()
    {
        SaveManager.MyInstance.Save(GameManager.MyInstance.GetCurrentSavePath(), events);
    }


    private void LoadPlayer(PlayerData pData){
        Vector3 pos = new Vector3(pData.MyPos_x, pData.MyPos_y, pData.MyPos_z);
        Vector2 movement = new Vector2(pData.MyDir_x, pData.MyDir_y);

        PlayerController.MyInstance.transform.localPosition = pos;

        PlayerController.MyInstance.MyLastMovement = movement;
    }
    private void SetCameraPosition(PlayerData pData){
        // Only x and y come from the save; z is pinned to -10 instead of the saved z, keeping the
        // camera at its own depth.
        Vector3 pos = new Vector3(pData.MyPos_x, pData.MyPos_y, -10);

        Camera.main.transform.localPosition = pos;
    }

    private void LoadEvents(List<EventData> eventsData){
        foreach (var eData in eventsData)
        {
            
            Array.Find(events, x => x.ID == eData.MyID).alreadyShown = eData.IsAlreadyShown; 
        }
    }
}
