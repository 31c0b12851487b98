/*
 * Holds the settings screen: builds the resolution list from the screen's supported modes and
 * switches between setting tabs. Two kinds of setter are kept apart. The Getters region reads the
 * UI controls and moves them without applying anything. The Setters region pushes values into
 * SFXManager, QualitySettings, Screen and LightningManager. SetSettings reads every control,
 * applies it and then asks SaveManager to save. SetDefaultSettings only moves the controls, so the
 * defaults take effect only once SetSettings runs afterwards.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Collections.Generic;

public class SettingsManager : MonoBehaviour
{
    [Header("Mechanics")]
    [SerializeField] SettingsButton[] buttons;
    [Header("Components")]
    [SerializeField] Slider musicSlider, effectsSlider, voiceSlider;
    [SerializeField] TMP_Dropdown resolutionDropdown, qualityDropdown;
    [SerializeField] Toggle fullscreenToggle, postProcessTogge;
    /// <summary>
    /// Tint for the selected tab's button; OnClick resets every other button to white.
    /// </summary>
    [SerializeField] Color pressedButtonColor = new Color32(21, 255, 243, 255);

    /// <summary>
    /// Filled once in Start. The dropdown gets one entry per resolution in the same order, so a
    /// dropdown index is also an index into this array.
    /// </summary>
    Resolution[] resolutions;
    int currentResolutionIndex = 0;

    static SettingsManager instance;
    /// <summary>
    /// Looks up the scene's SettingsManager lazily and caches it; stays null when the scene has
    /// none.
    /// </summary>
    public static SettingsManager MyInstance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<SettingsManager>();
            return instance;
        }
    }
    private void Start()
    {
        //Cogemos la lista de resoluciones
        resolutions = Screen.resolutions;

        // Borramos las opciones del dropdown
        resolutionDropdown.ClearOptions();

        // Each label is width and height joined by "x", so a 1920 by 1080 mode shows as
        // "1920x1080".
        for (int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + "x" + resolutions[i].height;
            options.Add(option);

            //Encontramos la resolucion que se esta utilizando en el momento
            if (resolutions[i].width == Screen.currentResolution.width && resolutions[i].height == Screen.currentResolution.height)
                currentResolutionIndex = i;
        }

        //Añadimos las resoluciones a la lista
        resolutionDropdown.AddOptions(options);
        SetDropdownResolution(currentResolutionIndex);
    }
    public void ReturnToMenu()
    {
        SceneChanger.MyInstance.ChangeScene("Main Menu");
    }
    /// <summary>
    /// Only the button whose component name equals buttonName is shown and tinted; all others are
    /// hidden and set to white. An unknown name hides every tab, and duplicate names show all
    /// matches.
    /// </summary>
    public void OnClick(string buttonName)
    {
        foreach (SettingsButton button in buttons)
        {
            if (button.component.name == buttonName)
            {
                button.component.ShowInstantly();
                button.gameObject.GetComponent<Image>().color = pressedButtonColor;
            }
            else
            {
                button.component.HideInstantly();
                button.gameObject.GetComponent<Image>().color = Color.white;
            }
        }
    }
    /// <summary>
    /// Starts empty and is filled only by Start, so the dropdown gets exactly one list of
    /// resolutions.
    /// </summary>
    List<string> options = new List<string>();
    #region Getters
    public float GetMusicVolume()
    {
        return musicSlider.value;
    }
    public float GetEffectsVolume()
    {
        return effectsSlider.value;
    }
    public float GetVoiceVolume()
    {
        return voiceSlider.value;
    }
    public int GetQuality()
    {
        return qualityDropdown.value;
    }
    public bool GetFullScreen()
    {
        return fullscreenToggle.isOn;
    }
    public int GetResolutionIndex()
    {
        return resolutionDropdown.value;
    }
    public bool GetPostProcess()
    {
        return postProcessTogge.isOn;
    }
    public void SetMusicSliderVolume(float volume)
    {
        musicSlider.value = volume;
    }
    public void SetEffectsSliderVolume(float volume)
    {
        effectsSlider.value = volume;
    }
    public void SetVoiceSliderVolume(float volume)
    {
        voiceSlider.value = volume;
    }
    public void SetDropdownQuality(int qualityIndex)
    {
        qualityDropdown.value = qualityIndex;
    }
    public void SetToggleFullScreen(bool isFullScreen)
    {
        fullscreenToggle.isOn = isFullScreen;
    }
    public void SetDropdownResolution(int resolutionIndex)
    {
        resolutionDropdown.value = resolutionIndex;
        // Updates the dropdown's caption so it shows the new selection.
        resolutionDropdown.RefreshShownValue();
    }
    public void SetTogglePostprocess(bool isPostprocessActive)
    {
        postProcessTogge.isOn = isPostprocessActive;
    }
    #endregion

    #region Setters
    public void SetMusicVolume(float volume)
    {
        SFXManager.MyInstance.SetMusicVolume(volume);
    }
    public void SetEffectsVolume(float volume)
    {
        SFXManager.MyInstance.SetEffectsVolume(volume);
    }
    public void SetVoiceVolume(float volume)
    {
        SFXManager.MyInstance.SetVoiceVolume(volume);
    }
    public void SetQuality(int qualityIndex)
    {
        QualitySettings.SetQualityLevel(qualityIndex);
    }
    public void SetFullScreen(bool isFullscreen)
    {
        Screen.fullScreen = isFullscreen;
    }
    /// <summary>
    /// Keeps whatever fullscreen mode the screen has now; an index outside the resolutions array
    /// throws.
    /// </summary>
    public void SetResolution(int resolutionIndex)
    {
        Resolution resolution = resolutions[resolutionIndex];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }
    public void SetPostprocess(bool active)
    {
        LightningManager.MyInstance.SetPostprocess(active);
    }
    #endregion
    /// <summary>
    /// The resolution is applied before fullscreen, so it uses the old fullscreen mode and the
    /// toggle's mode is set right after. Saving comes last, after every value is live.
    /// </summary>
    public void SetSettings()
    {
        SetMusicVolume(musicSlider.value);
        SetEffectsVolume(effectsSlider.value);
        SetVoiceVolume(voiceSlider.value);
        SetQuality(qualityDropdown.value);
        SetResolution(resolutionDropdown.value);
        SetFullScreen(fullscreenToggle.isOn);
        SetPostprocess(postProcessTogge.isOn);
        SaveManager.MyInstance.SaveSettings();
    }
    /// <summary>
    /// Picks index 3 for quality and the last listed resolution. If the resolution list were empty,
    /// the index would be -1.
    /// </summary>
    public void SetDefaultSettings()
    {
        SetMusicSliderVolume(0.5f);
        SetEffectsSliderVolume(0.5f);
        SetVoiceSliderVolume(0.5f);
        SetDropdownQuality(3);
        SetDropdownResolution(resolutions.Length - 1);
        SetToggleFullScreen(true);
        SetTogglePostprocess(false);
    }
}
