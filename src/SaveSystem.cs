/*
 * Static file helpers shared by the save code: they check whether a file exists, delete a file
 * with a log line, and write or read settings.mau in the persistent data path from a SettingsData
 * snapshot.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class SaveSystem{

    #region Save and load game

    
    public static void DeletePath(string path){
        // A missing path raises nothing for callers; it is only logged.
        if(PathExists(path)){
            File.Delete(path);
            Debug.Log("Borrada la ruta "+path);
        }else{
            Debug.LogError("La ruta"+path+"no existe");
        }
    }
    #endregion

    #region Save and load settings

    public static void SaveSettings(){
        BinaryFormatter formatter = new BinaryFormatter();

        FileStream file = new FileStream(Application.persistentDataPath +"/settings.mau", FileMode.OpenOrCreate);
        SettingsData data = new SettingsData();
        formatter.Serialize(file, data);
        file.Close();
    }

    public static SettingsData LoadSettings(){
        string path = Application.persistentDataPath +"/settings.mau";
        if(File.Exists(path))
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using FileStream settingsFile = new FileStream(path, FileMode.Open);

            // The as-cast yields null if the file holds something other than SettingsData. A
            // missing file also returns null, after logging.
            SettingsData data = formatter.Deserialize(settingsFile) as SettingsData;
            settingsFile.Close();
            
            return data;
        }else
        {
            Debug.LogError("Save file not found in "+path);
            return null;
        }
    }
    #endregion
    public static bool PathExists(string path){
        return File.Exists(path);
    }

    

}
