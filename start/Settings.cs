/*
 * The "Settings" scene: SettingsManager with an audio and a graphics tab, its controls, and the
 * Aplicar, Por defecto and Volver buttons.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

static class Settings
{
    public static void Build()
    {
        SettingsManager settings = Thing("Ajustes", null, 0, 0, typeof(SettingsManager)).GetComponent<SettingsManager>();
        Transform canvas = Ui("Lienzo", null).transform;

        Fadeable audioPanel = Ui<Fadeable>("Panel de sonido", canvas);
        Slider music = Volume("Volumen de musica", audioPanel.transform);
        Slider effects = Volume("Volumen de efectos", audioPanel.transform);
        Slider voice = Volume("Volumen de voz", audioPanel.transform);

        Fadeable graphicsPanel = Hidden(Ui<Fadeable>("Panel de graficos", canvas));
        TMP_Dropdown resolution = Ui<TMP_Dropdown>("Resolucion", graphicsPanel.transform);
        TMP_Dropdown quality = Ui<TMP_Dropdown>("Calidad", graphicsPanel.transform);
        quality.AddOptions(new List<string> { "Baja", "Media", "Alta", "Ultra" });
        quality.value = 3;
        Toggle fullscreen = Switch("Pantalla completa", graphicsPanel.transform);
        Toggle postprocess = Switch("Postprocesado", graphicsPanel.transform);

        SettingsButton[] tabs = { Tab("Sonido", canvas, settings, audioPanel), Tab("Graficos", canvas, settings, graphicsPanel) };
        tabs[0].GetComponent<Image>().color = new Color32(21, 255, 243, 255);
        Button("Aplicar", canvas, settings.SetSettings, typeof(UIButton));
        Button("Por defecto", canvas, settings.SetDefaultSettings, typeof(UIButton));
        Button("Volver", canvas, settings.ReturnToMenu, typeof(UIButton));
        Camera("Camara de ajustes");

        Set(settings, "buttons", tabs, "musicSlider", music, "effectsSlider", effects, "voiceSlider", voice, "resolutionDropdown", resolution,
            "qualityDropdown", quality, "fullscreenToggle", fullscreen, "postProcessTogge", postprocess);
    }

    static Slider Volume(string name, Transform panel)
    {
        Slider slider = Ui<Slider>(name, panel);
        slider.value = 1;
        return slider;
    }

    static Toggle Switch(string name, Transform panel)
    {
        Toggle toggle = Ui<Toggle>(name, panel);
        toggle.isOn = true;
        return toggle;
    }

    static SettingsButton Tab(string name, Transform canvas, SettingsManager settings, Fadeable panel)
    {
        SettingsButton tab = Ui<SettingsButton>(name, canvas, typeof(Button), typeof(Image));
        tab.component = panel;
        tab.GetComponent<Button>().onClick.AddListener(() => settings.OnClick(panel.name));
        return tab;
    }
}
