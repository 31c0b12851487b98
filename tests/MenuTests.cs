/*
 * The main menu (jobs 1 to 10), the scene transition (job 11) and the saves they rest on.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game;

/// <summary>
/// Each test drives its own Game, whose folder gets the saves. A Game made with no folder starts on
/// a fresh temporary one, while After and new Game(game.Folder) start again on saves written by
/// earlier plays.
/// </summary>
public class MenuTests
{
    [Fact]
    public void AKeyFadesThePressKeyTextMovesTheLogoWithTheGlitchThenShowsTheButtons()
    {
        var game = new Game();
        // Seen gives the text after the colon, so "" means the object is on screen with nothing
        // more to report, and "alpha 0" means it is there but faded out.
        Assert.Equal("\"Pulsa cualquier tecla\"", Seen(game.Look(), "Pulsa una tecla"));
        Assert.Equal("alpha 0", Seen(game.Look(), "Botones principales"));
        // Play returns only what was printed during these commands, so the glitch sound is checked
        // against the title key press and its 3 s wait alone.
        Assert.Contains("sound: glitch", game.Play(Title));
        string screen = game.Look();
        Assert.Equal("\"Pulsa cualquier tecla\", alpha 0", Seen(screen, "Pulsa una tecla"));
        Assert.Equal("sprite logo, at (0, 300)", Seen(screen, "Logo"));
        // The Shrink flag is read straight from the Logo's Animator, because the printed screen
        // shows the logo's position but not its animation state.
        Assert.True(Engine.Find("Logo").GetComponent<Animator>().GetBool("Shrink"));
        Assert.Equal("", Seen(screen, "Botones principales"));
    }

    [Fact]
    public void AMouseClickLeavesTheTitleAndAStartedMenuOpensWithItsButtonsShown()
    {
        var game = new Game();
        game.Play("click\nwait 3");
        Assert.Equal("alpha 0", Seen(game.Look(), "Botones principales"));
        // Going to Settings and back reloads Main Menu. The 1.1 s wait covers the change back, and
        // the menu then shows its buttons at once with the logo at its shrunk scale (2, 2).
        game.Play(Title + "click Ajustes\nwait 2\nclick Volver\nwait 1.1");
        string screen = game.Look();
        Assert.Contains("scene Main Menu", screen);
        Assert.Equal("", Seen(screen, "Botones principales"));
        Assert.Equal("sprite logo, at (0, 300), scale (2, 2)", Seen(screen, "Logo"));
    }

    [Fact]
    public void NewGameShowsTheSavesPanelAndBackReturnsWhileLoadAndContinueWaitForASave()
    {
        var game = new Game();
        // With no save on disk, Load and Continue are dimmed to alpha 0.5, and clicking them
        // neither opens the load panel nor changes the scene.
        game.Play(Title + "click Cargar partida\nclick Continuar\nwait 2");
        string screen = game.Look();
        Assert.Equal("alpha 0.5", Seen(screen, "Cargar partida"));
        Assert.Equal("alpha 0.5", Seen(screen, "Continuar"));
        Assert.Equal("alpha 0", Seen(screen, "Panel de cargas"));
        Assert.Contains("scene Main Menu", screen);
        // New game swaps the panels: the main menu fades to alpha 0 as the slots panel shows, and
        // its back button swaps them again.
        game.Play("click Nueva partida\nwait 2");
        screen = game.Look();
        Assert.Equal("alpha 0", Seen(screen, "Menu principal"));
        Assert.Equal("", Seen(screen, "Panel de partidas"));
        game.Play("click Volver de partidas\nwait 2");
        screen = game.Look();
        Assert.Equal("", Seen(screen, "Menu principal"));
        Assert.Equal("alpha 0", Seen(screen, "Panel de partidas"));
    }

    [Fact]
    public void ASavedSlotShowsItsNameDateAndDifficultyAndAFreeSlotItsEmptyContent()
    {
        // After(NewGame) plays a new game into slot 1 and then starts again on that folder, so the
        // menu reads profile1.mau from disk.
        var game = After(NewGame);
        game.Play(Title + "click Nueva partida\nwait 2");
        string screen = game.Look();
        DateTime today = DateTime.Now;
        // Within cuts the screen down to the slot's own lines, so Seen finds that slot's children
        // rather than another slot's. The new-game list and the load list must show the same saved
        // content.
        foreach (string slot in new[] { Within(screen, "Partida 1"), Within(screen, "Cargar 1") })
        {
            Assert.Equal("alpha 0", Seen(slot, "Vacio"));
            Assert.Equal("", Seen(slot, "Guardada"));
            Assert.Equal("\"Partida 1\"", Seen(slot, "Titulo"));
            // Day and month are not zero padded, so the fifth day of the third month reads "5/3/"
            // followed by the year.
            Assert.Equal("\"Ultima vez guardado: " + today.Day + "/" + today.Month + "/" + today.Year + "\"", Seen(slot, "Fecha"));
            Assert.Equal("\"Dificultad: Normal\"", Seen(slot, "Dificultad"));
        }
        Assert.Equal("", Seen(Within(screen, "Partida 2"), "Vacio"));
        Assert.Equal("alpha 0", Seen(Within(screen, "Partida 2"), "Guardada"));
    }

    [Fact]
    public void AFreeSlotOpensTheDifficultiesWhosePointedTooltipShowsAndClears()
    {
        var game = new Game();
        game.Play(Title + "click Nueva partida\nwait 2\nclick Partida 1\nwait 2\npoint Normal");
        // The tooltip is read once after pointing at Normal, while the panel line is taken from a
        // fresh Look.
        string tooltip = Within(game.Look(), "Info de dificultad");
        Assert.Equal("", Seen(game.Look(), "Panel de dificultad"));
        Assert.Equal("", Seen(tooltip, "Info de dificultad"));
        Assert.Equal("\"La aventura tal y como fue pensada.\"", Seen(tooltip, "Descripcion"));
        Assert.Equal("\"100% a la obtencion de oro\"", Seen(tooltip, "Oro"));
        Assert.Equal("\"Los enemigos te haran 100% de daño\"", Seen(tooltip, "Daño recibido"));
        Assert.Equal("\"Haras 100% de daño\"", Seen(tooltip, "Daño causado"));
        Assert.Equal("\"100% de aparicion de objetos raros\"", Seen(tooltip, "Objetos raros"));
        game.Play("point Pesadilla");
        tooltip = Within(game.Look(), "Info de dificultad");
        // A locked difficulty shows the lock text in place of its stats, whose lines report
        // nothing.
        Assert.Equal("\"Supera el juego una vez para desbloquear\"", Seen(tooltip, "Bloqueo"));
        Assert.Equal("", Seen(tooltip, "Oro"));
        // Pointing anywhere off the difficulty buttons fades the tooltip to alpha 0 and clears its
        // text lines.
        game.Play("point Menu principal");
        tooltip = Within(game.Look(), "Info de dificultad");
        Assert.Equal("alpha 0", Seen(tooltip, "Info de dificultad"));
        Assert.Equal("", Seen(tooltip, "Descripcion"));
        Assert.Equal("", Seen(tooltip, "Bloqueo"));
    }

    [Fact]
    public void ChoosingADifficultyTicksSavesItFreezesGlitchesAndPlaysTheVideoBeforeTheIntro()
    {
        var game = new Game();
        game.Play(Title + "click Nueva partida\nwait 2\nclick Partida 1\nwait 2");
        // The click alone, before any wait, prints the tick sound, writes profile1.mau with the
        // difficulty and makes that file the continue path.
        Assert.Contains("sound: tick", game.Play("click Normal"));
        Assert.Equal("Normal", SaveManager.MyInstance.Load(game.Path("profile1.mau")).MyProfileData.MyDifficulty);
        Assert.Equal(game.Path("profile1.mau"), SaveManager.MyInstance.GetContinuePath());
        string screen = game.Look();
        Assert.Equal("not interactable", Seen(screen, "Facil"));
        Assert.Equal("", Seen(screen, "Fuego derecha"));
        // Along with the disabled buttons, the background Animator is turned off, which is only
        // visible through the component.
        Assert.False(Engine.Find("Fondo").GetComponent<Animator>().enabled);
        // At 1.4 s the Intro has not been loaded yet. By 3.9 s the whole Output, which Capture
        // appends across plays, holds the glitch, the transition video and the Intro in that
        // order.
        Assert.DoesNotContain("scene: Intro", game.Play("wait 1.4"));
        game.Play("wait 2.5");
        Assert.Matches("sound: glitch\n(.|\n)*video: video de transicion\n(.|\n)*scene: Intro", game.Output.ToString());
    }

    [Fact]
    public void NewGameInAUsedSlotAsksToReplaceItAndYesDeletesItForTheDifficulties()
    {
        var game = After(NewGame);
        // A used slot asks for confirmation and is dimmed to alpha 0.5 meanwhile.
        game.Play(Title + "click Nueva partida\nwait 2\nclick Partida 1\nwait 1");
        Assert.Equal("\"¿Estas seguro que quieres reemplazar la partida 1?\"", Seen(game.Look(), "Pregunta"));
        Assert.Equal("alpha 0.5", Seen(game.Look(), "Partida 1"));
        // No hides the confirmation and keeps the file, while Yes deletes it and goes straight on
        // to the difficulties.
        game.Play("click No\nwait 1");
        Assert.Equal("alpha 0", Seen(game.Look(), "Confirmacion"));
        Assert.True(File.Exists(game.Path("profile1.mau")));
        game.Play("click Partida 1\nwait 1\nclick Si\nwait 2");
        Assert.False(File.Exists(game.Path("profile1.mau")));
        Assert.Equal("", Seen(game.Look(), "Panel de dificultad"));
    }

    [Fact]
    public void TheDeleteButtonAsksThenEmptiesTheSlotAndKeyXDeletesEveryProfile()
    {
        // Two profiles are saved, so this test can show that the delete button removes only its
        // own slot.
        var game = After(NewGameIn(1), NewGameIn(2));
        game.Play(Title + "click Nueva partida\nwait 2\nclick Borrar 1\nwait 1");
        Assert.Equal("\"¿Estas seguro que quieres borrar la partida 1?\"", Seen(game.Look(), "Pregunta"));
        game.Play("click Si\nwait 1");
        Assert.False(File.Exists(game.Path("profile1.mau")));
        Assert.Equal("", Seen(Within(game.Look(), "Partida 1"), "Vacio"));
        Assert.True(File.Exists(game.Path("profile2.mau")));
        // Key X is played without any confirmation click, and it removes the remaining profile.
        game.Play("key X");
        Assert.False(File.Exists(game.Path("profile2.mau")));
        Assert.Equal("", Seen(Within(game.Look(), "Partida 2"), "Vacio"));
    }

    [Fact]
    public void LoadingASavedSlotPlaysTheVideoAndOpensTheWorldFromThatSave()
    {
        var game = After(NewGameIn(2));
        // Clicking the empty Cargar 1 slot plays no video. The check runs on the whole Output, so
        // nothing earlier printed one either.
        game.Play(Title + "click Cargar partida\nwait 2\nclick Cargar 1\nwait 2");
        Assert.DoesNotContain("video:", game.Output.ToString());
        string printed = game.Play("click Cargar 2\nwait 2.5");
        Assert.Matches("video: video de transicion\n(.|\n)*scene: World", printed);
        Assert.Equal(game.Path("profile2.mau"), GameManager.MyInstance.GetCurrentSavePath());
        // The World opens at (-1.55, 0.67), the position a freshly saved profile holds.
        Assert.Equal((-1.55f, 0.67f), At(game.Look(), "Jugador"));
    }

    [Fact]
    public void ContinueOpensTheWorldFromTheProfileSavedLast()
    {
        // Slot 2 is saved first and slot 1 last, so Continue must pick profile1. This shows it
        // follows the save order, not the slot number.
        var game = After(NewGameIn(2), NewGameIn(1));
        game.Play(Title);
        Assert.Equal("", Seen(game.Look(), "Continuar"));
        Assert.Matches("video: video de transicion\n(.|\n)*scene: World", game.Play("click Continuar\nwait 2.5"));
        Assert.Equal(game.Path("profile1.mau"), GameManager.MyInstance.GetCurrentSavePath());
        int ends = 0;
        // PlayVideo's end callback is counted, and after 1.5 s of game time it must have run
        // exactly once.
        VideoManager.MyInstance.PlayVideo(0, () => ends++);
        game.Play("wait 1.5");
        Assert.Equal(1, ends);
    }

    [Fact]
    public void SettingsOpensTheSettingsSceneAndQuitEndsTheGame()
    {
        var game = new Game();
        Assert.Contains("scene: Settings", game.Play(Title + "click Ajustes\nwait 2"));
        game = new Game();
        // Look normally prints a line starting with "screen", so its absence after Salir shows
        // that the game stopped taking commands.
        Assert.DoesNotContain("screen", game.Play(Title + "click Salir\nlook"));
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void ASceneChangeFadesThenHandsOnAndLoadsAndAnotherTransitionCanBePicked()
    {
        var game = new Game();
        game.Play(Title);
        bool handedOn = false;
        // The callback records whether Main Menu was still the active scene when it ran, that is,
        // whether it ran before the new scene loaded.
        SceneChanger.MyInstance.onSceneChanged = () => handedOn = SceneManager.GetActiveScene().name == "Main Menu";
        // The default transition takes more than 0.9 s and less than 1.1 s, and nothing is handed
        // on before it ends.
        Assert.DoesNotContain("scene:", game.Play("click Ajustes\nwait 0.9"));
        Assert.False(handedOn);
        Assert.Contains("scene: Settings", game.Play("wait 0.2"));
        Assert.True(handedOn);
        // The callback is cleared after it runs, so a later change does not run it again.
        Assert.Null(SceneChanger.MyInstance.onSceneChanged);
        // Transition 1 finishes within 0.6 s, sooner than the default.
        SceneChanger.MyInstance.ChangeTransition(1);
        Assert.Contains("scene: Main Menu", game.Play("click Volver\nwait 0.6"));
    }

    [Fact]
    public void ASaveReadsBackAndMissingFilesGiveNothing()
    {
        var game = new Game();
        game.Play(Title);
        string path = game.Path("profile3.mau");
        // With no files written yet, each query gives null or false. The settings check holds
        // because no settings.mau exists yet.
        Assert.Null(SaveManager.MyInstance.Load(path));
        Assert.Null(SaveManager.MyInstance.GetContinuePath());
        Assert.Null(SaveSystem.LoadSettings());
        Assert.False(SaveManager.MyInstance.IsAnyGameSaved());
        // The current save path is set before Save, and the continue path read back below is that
        // same path.
        GameManager.MyInstance.SetCurrentSavePath(path);
        SaveManager.MyInstance.Save(path, "Dificil");
        SaveData data = SaveManager.MyInstance.Load(path);
        Assert.Equal("Dificil", data.MyProfileData.MyDifficulty);
        Assert.Equal((-1.55f, 0.67f), (data.MyPlayerData.MyPos_x, data.MyPlayerData.MyPos_y));
        Assert.Equal(path, data.MyContinuePath);
        Assert.Equal(path, SaveManager.MyInstance.GetContinuePath());
        Assert.True(SaveManager.MyInstance.IsAnyGameSaved());
    }
}
