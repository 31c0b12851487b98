/*
 * A serializable, read-only snapshot of the audio, quality, fullscreen, resolution and
 * post-processing settings. SaveSettings serializes one to settings.mau, and LoadSettings
 * deserializes it to apply each value.
 */
using UnityEngine;

[System.Serializable]
public class SettingsData {

    private float musicVolume;
    private float effectsVolume;
    private float voiceVolume;

    private int qualityIndex;

    private bool isFullScreen;

    private bool postprocessActive;

    /// <summary>
    /// An index into Screen.resolutions, as used when LoadSettings applies the resolution.
    /// </summary>
    private int resolutionIndex;

    public float MyMusicVolume
    {
        get
        {
            return musicVolume;
        }
    }

    public float MyEffectsVolume
    {
        get
        {
            return effectsVolume;
        }
    }

    public float MyVoiceVolume
    {
        get
        {
            return voiceVolume;
        }
    }

    public int MyQualityIndex
    {
        get
        {
            return qualityIndex;
        }
    }

    public bool IsFullScreen
    {
        get
        {
            return isFullScreen;
        }
    }

    public bool ispostProcessActive
    {
        get
        {
            return postprocessActive;
        }
    }

    public int MyResolutionIndex
    {
        get
        {
          return resolutionIndex;
        }
    }


    /// <summary>
    /// Each value is copied through SettingsManager.MyInstance getters. BinaryFormatter restores
    /// the private fields without running this constructor, so a loaded copy keeps the stored
    /// values rather than SettingsManager's current ones.
    /// </summary>
    public SettingsData(){
        musicVolume = SettingsManager.MyInstance.GetMusicVolume();
        effectsVolume = SettingsManager.MyInstance.GetEffectsVolume();
        voiceVolume = SettingsManager.MyInstance.GetVoiceVolume();
        qualityIndex = SettingsManager.MyInstance.GetQuality();
        isFullScreen = SettingsManager.MyInstance.GetFullScreen();
        resolutionIndex = SettingsManager.MyInstance.GetResolutionIndex();
        postprocessActive = SettingsManager.MyInstance.GetPostProcess();

    }
}
