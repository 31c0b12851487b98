/*
 * Writes and reads save slots and settings with BinaryFormatter under Unity's persistent data
 * path. A save builds a new SaveData, records the current save path in continue.mau, fills in
 * profile and player data, then serializes it. The in-game overload also adds event flags. Any
 * exception during a save removes the target file. Load and GetContinuePath return null on any
 * failure, so callers receive null rather than an exception. Settings are written from
 * SettingsManager's current values and applied to the screen, audio, quality and lighting
 * managers.
 */
using System.IO;
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SaveManager : MonoBehaviour {

    private static SaveManager instance;

    [SerializeField] string[] ids;

    public static SaveManager MyInstance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<SaveManager>();

            return instance;
        }
    }

    #region Save and load game
    /// <summary>
    /// This overload takes the difficulty from the caller and writes no event data.
    /// </summary>
    public void Save(string path, string difficulty){
        try
        {
            BinaryFormatter formatter = new BinaryFormatter();

            FileStream fStream = File.Open(path, FileMode.OpenOrCreate);

            SaveData data = new SaveData();

            SaveContinuePath();
            SaveProfile(data, difficulty);
            SavePlayer(data);

            formatter.Serialize(fStream, data);

            fStream.Close();
        }catch(Exception)
        {
            SaveSystem.DeletePath(path);
        }
    }

    public void Save(string path, EventZone[] events){


        // The old file is read before it is reopened for writing, so its difficulty carries into
        // the new save. If it cannot be loaded, difficulty is null.
        string difficulty = Load(path)?.MyProfileData.MyDifficulty;
        try
        {
            BinaryFormatter formatter = new BinaryFormatter();

            FileStream fStream = File.Open(path, FileMode.OpenOrCreate);

            SaveData data = new SaveData();

            SaveContinuePath();
            SaveProfile(data, difficulty);
            SavePlayer(data);

            SaveEvents(data, events);

            formatter.Serialize(fStream, data);

            fStream.Close();
        }catch(Exception)
        {
            SaveSystem.DeletePath(path);
        }
    }



    public SaveData Load(string path)
    {
        try
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using FileStream fStream = File.Open(path, FileMode.Open);
        
            // The using declaration also disposes the stream when the method exits, so the stream
            // is closed even if deserialization throws.
            SaveData data = (SaveData)formatter.Deserialize(fStream);
            fStream.Close();

            return data;
        }catch(Exception){
            return null;
        }

    }

    public void SaveContinuePath()
    {
        try
        {
            BinaryFormatter formatter = new BinaryFormatter();

            // This file holds only the path string of the slot saved last, which GetContinuePath
            // reads back.
            FileStream fStream = File.Open(Application.persistentDataPath +"/continue.mau", FileMode.OpenOrCreate);

            string data = GameManager.MyInstance.GetCurrentSavePath();

            formatter.Serialize(fStream, data);

            fStream.Close();
        }catch(Exception)
        {
            SaveSystem.DeletePath(Application.persistentDataPath+"/continue.mau");
        }
    }

    public string GetContinuePath()
    {
        try
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using FileStream fStream = File.Open(Application.persistentDataPath +"/continue.mau", FileMode.Open);
        
            string data = (string)formatter.Deserialize(fStream);
            fStream.Close();

            return data;
        }catch(Exception){
            return null;
        }
    }

    void SavePlayer(SaveData data){
        data.MyPlayerData = new PlayerData();

    }

    
    private void SaveProfile(SaveData data, string difficulty)
    {
        data.MyProfileData = new ProfileData();

        data.MyProfileData.SetDifficulty(difficulty);
    }

    
    void SaveEvents(SaveData data, EventZone[] events){
        // Adds one EventData per zone, in array order, holding its ID and whether it was already
        // shown. LoadScript later matches these entries by ID.
        for (int i = 0; i < events.Length; i++)
        {
            data.MyEvents.Add(new EventData(events[i].ID, events[i].alreadyShown));
        }


    }
    
    
    public void SaveSettings(){
        BinaryFormatter formatter = new BinaryFormatter();

        FileStream file = new FileStream(Application.persistentDataPath +"/settings.mau", FileMode.OpenOrCreate);
        SettingsData data = new SettingsData();
        formatter.Serialize(file, data);
        file.Close();
    }

    public void LoadSettings(){
        SettingsData data = SaveSystem.LoadSettings();

        
        // The slider, dropdown and toggle widgets exist only in the Settings scene, so they are
        // synced only there. The engine-wide settings below apply in every scene.
        if(SceneManager.GetActiveScene().name == "Settings"){
            SettingsManager.MyInstance.SetMusicSliderVolume(data.MyMusicVolume);
            SettingsManager.MyInstance.SetEffectsSliderVolume(data.MyEffectsVolume);
            SettingsManager.MyInstance.SetVoiceSliderVolume(data.MyVoiceVolume);

            SettingsManager.MyInstance.SetDropdownQuality(data.MyQualityIndex);
            SettingsManager.MyInstance.SetToggleFullScreen(data.IsFullScreen);
            SettingsManager.MyInstance.SetDropdownResolution(data.MyResolutionIndex);
            SettingsManager.MyInstance.SetTogglePostprocess(data.ispostProcessActive);

        }

        Screen.fullScreen = data.IsFullScreen;

        SFXManager.MyInstance.SetMusicVolume(data.MyMusicVolume);
        SFXManager.MyInstance.SetEffectsVolume(data.MyEffectsVolume);
        SFXManager.MyInstance.SetVoiceVolume(data.MyVoiceVolume);

        QualitySettings.SetQualityLevel(data.MyQualityIndex);
        // The stored resolution index points into Screen.resolutions, so it must lie within that
        // array on the current display.
        Screen.SetResolution(Screen.resolutions[data.MyResolutionIndex].width, Screen.resolutions[data.MyResolutionIndex].height, data.IsFullScreen);
        
        LightningManager.MyInstance.SetPostprocess(data.ispostProcessActive);
    }

    public int GetResolutionIndex()
    {
        return SaveSystem.LoadSettings().MyResolutionIndex;
    }

    #endregion
    
    public bool IsAnyGameSaved()
    {
        // Every id is checked without stopping early; an empty ids array gives false.
        bool saved= false;
        foreach (var id in ids)
        {
            if(SaveSystem.PathExists(Application.persistentDataPath + "/"+id+".mau"))
            {
                saved = true;
            }
        }
        return saved;
    }

}
