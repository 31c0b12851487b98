/*
 * The Settings scene (jobs 12 to 14) and the saved settings read back.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static Game;

public class SettingsTests
{
    /// <summary>
    /// ToSettings is Title followed by the Settings button and a 2 s wait for the scene change.
    /// </summary>
    const string ToSettings = "key Space\nwait 3\nclick Ajustes\nwait 2\n";

    /// <summary>
    /// The volume is read from the AudioSource itself, because the screen does not print it.
    /// </summary>
    static AudioSource Source(string name) => Engine.Find(name).GetComponent<AudioSource>();

    [Fact]
    public void TheResolutionListShowsTheScreenModesAndATabShowsItsPanelTinted()
    {
        var game = new Game();
        game.Play(ToSettings);
        // The dropdown lists exactly these four modes in this order, and it starts on 1920x1080.
        Assert.Equal(new[] { "1280x720", "1366x768", "1600x900", "1920x1080" }, Engine.Find("Resolucion").GetComponent<TMP_Dropdown>().options.Select(o => o.text));
        Assert.Equal("choice 1920x1080", Seen(game.Look(), "Resolucion"));
        // The clicked tab shows its own panel, fades the other to alpha 0 and is tinted #15FFF3,
        // while the other tab stays untinted.
        game.Play("click Graficos");
        string screen = game.Look();
        Assert.Equal("", Seen(screen, "Panel de graficos"));
        Assert.Equal("alpha 0", Seen(screen, "Panel de sonido"));
        Assert.Equal("color #15FFF3", Seen(screen, "Graficos"));
        Assert.Equal("", Seen(screen, "Sonido"));
    }

    [Fact]
    public void TheControlsAndTheDefaultsTakeEffectOnlyOnAplicar()
    {
        var game = new Game();
        // Setting the controls changes nothing yet: the screen is still 1920x1080, fullscreen and
        // quality 3, with bloom on and music at volume 1.
        game.Play(ToSettings + "set Volumen de musica 0.3\nset Calidad Baja\nset Resolucion 1280x720\nset Pantalla completa false\nset Postprocesado false");
        string screen = game.Look();
        Assert.StartsWith("screen 1920x1080, fullscreen, quality 3,", screen);
        Assert.Contains("Bloom on", screen);
        Assert.Equal(1f, Source("Fuente de musica").volume);
        // Aplicar puts all five values into effect at once. The screen line loses "fullscreen" and
        // shows quality 0 for Baja.
        game.Play("click Aplicar");
        screen = game.Look();
        Assert.StartsWith("screen 1280x720, quality 0,", screen);
        Assert.Contains("Bloom off", screen);
        Assert.Equal(0.3f, Source("Fuente de musica").volume);
        // Por defecto moves the controls only, so the applied values stay in effect.
        game.Play("click Por defecto");
        Assert.StartsWith("screen 1280x720, quality 0,", game.Look());
        Assert.Equal(0.3f, Source("Fuente de musica").volume);
    }

    [Fact]
    public void ApplyWritesTheSettingsDefaultsMoveTheControlsAndBackRestoresTheSavedOnes()
    {
        var game = new Game();
        game.Play(ToSettings + "set Volumen de musica 0.3\nclick Aplicar");
        Assert.Equal(0.3f, SaveSystem.LoadSettings().MyMusicVolume);
        // The defaults are music at 0.5 and postprocessing off. They stay on the controls, and
        // settings.mau still holds 0.3.
        game.Play("click Por defecto");
        string screen = game.Look();
        Assert.Equal("0.5/1", Seen(screen, "Volumen de musica"));
        Assert.Equal("off", Seen(screen, "Postprocesado"));
        Assert.Equal(0.3f, SaveSystem.LoadSettings().MyMusicVolume);
        // Volver puts the saved values back on the controls and into effect, and it loads Main
        // Menu within a second.
        game.Play("click Volver\nwait 0.1");
        screen = game.Look();
        Assert.Equal("0.3/1", Seen(screen, "Volumen de musica"));
        Assert.Equal("on", Seen(screen, "Postprocesado"));
        Assert.Contains("Bloom on", screen);
        Assert.Equal(0.3f, Source("Fuente de musica").volume);
        Assert.Contains("scene: Main Menu", game.Play("wait 1"));

        game = new Game();
        // Leaving Settings with Volver writes settings.mau even though Aplicar was never clicked.
        game.Play(ToSettings + "click Volver\nwait 0.1");
        Assert.True(File.Exists(game.Path("settings.mau")));
    }

    [Fact]
    public void SavedSettingsTakeEffectWhenTheMenuIsLeft()
    {
        var game = new Game();
        game.Play(ToSettings + "set Volumen de voz 0.2\nset Resolucion 1366x768\nset Postprocesado false\nclick Aplicar");
        // On a new start the saved settings are not yet in effect at the title. They are in effect
        // once the play has reached Settings.
        game = new Game(game.Folder);
        Assert.StartsWith("screen 1920x1080", game.Look());
        game.Play(ToSettings);
        Assert.StartsWith("screen 1366x768", game.Look());
        Assert.Contains("Bloom off", game.Look());
        Assert.Equal(0.2f, Source("Fuente de voz").volume);
    }
}
