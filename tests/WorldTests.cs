/*
 * The Intro (job 15) and the World (jobs 16 to 22), played from a new game, and the World's public
 * calls of job 32.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class WorldTests
{
    /// <summary>
    /// InWorld also ends the start dialogue, which leaves the player free to move.
    /// </summary>
    static readonly string InWorld = ToWorld + EndDialogue;
    /// <summary>Walks down into the path event and ends its dialogue.</summary>
    const string PathEvent = "hold DownArrow\nwait 1\nrelease DownArrow\nwait 1\nkey Space\nwait 0.5\n";

    [Fact]
    public void TheCutsceneTypesEachLineWithItsImageAndVoiceAndSpaceCompletesThenPages()
    {
        var game = new Game();
        // The voice sound is printed while NewGame plays. The line is still being typed, so its
        // text does not end in a period yet.
        Assert.Contains("sound: voz del valle", game.Play(NewGame));
        string screen = game.Look();
        Assert.Equal("sprite valle", Seen(screen, "Imagen de la cinematica"));
        Assert.Matches("^\"Hace .*[^.]\"$", Seen(screen, "Texto de la cinematica"));
        // The first Space completes the typed line, and the next Space pages on to the next image
        // and voice.
        game.Play("key Space");
        Assert.Equal("\"Hace mucho tiempo, la paz reinaba en el valle.\"", Seen(game.Look(), "Texto de la cinematica"));
        Assert.Contains("sound: voz de los ladrones", game.Play("key Space\nwait 4"));
        screen = game.Look();
        Assert.Equal("sprite ladrones", Seen(screen, "Imagen de la cinematica"));
        Assert.Equal("\"Hasta que una banda de ladrones, sin piedad, llego al camino.\"", Seen(screen, "Texto de la cinematica"));
        Assert.Contains("sound: voz de la partida", game.Play("key Space\nwait 3"));
        // The World is not loaded until the last line is paged past, and it loads within 1.1 s of
        // that.
        Assert.DoesNotContain("scene: World", game.Output.ToString());
        Assert.Contains("scene: World", game.Play("key Space\nwait 1.1"));
    }

    [Fact]
    public void TheWorldOpensWhereTheProfileWasSavedWithShownEventsHidden()
    {
        var game = new Game();
        // Both events are shown before the save, and the save is made after a short walk off the
        // path event.
        game.Play(InWorld + PathEvent + "hold RightArrow\nwait 0.5\nrelease RightArrow\nclick Guardar\nwait 1");
        (float x, float y) saved = At(game.Look(), "Jugador");
        game = new Game(game.Folder);
        game.Play(Title + "click Continuar\nwait 2.5");
        string screen = game.Look();
        Assert.Contains("scene World", screen);
        Assert.Equal(saved, At(screen, "Jugador"));
        Assert.Equal(saved, At(screen, "Camara del mundo"));
        // Null means the object is not on the screen at all. The shown events and the dialogue box
        // are not recreated from the save.
        Assert.Null(Seen(screen, "Evento inicial"));
        Assert.Null(Seen(screen, "Evento del camino"));
        Assert.Null(Seen(screen, "Caja de dialogo"));
    }

    [Fact]
    public void ArrowsMoveThePlayerFollowedByTheCameraAndAFollowerAndTheStartIsImmune()
    {
        var game = new Game();
        game.Play(InWorld + "hold RightArrow\nhold UpArrow\nwait 0.5\nrelease UpArrow\nwait 2\nrelease RightArrow\nwait 1");
        string screen = game.Look();
        (float x, float y) player = At(screen, "Jugador");
        // Holding both arrows moves the player up and right.
        Assert.True(player.x > 5 && player.y > 1.5f, screen);
        // The light follows the player exactly, while the camera may trail by at most 0.1 in x.
        Assert.Equal(player, At(screen, "Luz del jugador"));
        Assert.InRange(At(screen, "Camara del mundo").x, player.x - 0.1f, player.x);
        // During the immunity at the start, three more seconds pass with no Battle and the pop-up
        // stays at alpha 0.
        game.Play("wait 3");
        Assert.DoesNotContain("scene: Battle", game.Output.ToString());
        Assert.Equal("alpha 0", Seen(game.Look(), "StartBattlePopUp"));
    }

    [Fact]
    public void EventZonesShowTheDialogueTypedPagedOnceWhileThePlayerWaits()
    {
        var game = new Game();
        game.Play(ToWorld);
        string box = Within(game.Look(), "Caja de dialogo");
        Assert.Equal("\"Alex\"", Seen(box, "Nombre"));
        Assert.Equal("sprite retrato de Alex", Seen(box, "Retrato"));
        Assert.Equal("\"Por fin he llegado al valle.\"", Seen(box, "Texto"));
        // A right-arrow hold during Maria's line leaves the player at the start position, because
        // movement waits while the dialogue shows.
        game.Play("key Space\nwait 1\nhold RightArrow\nwait 0.5\nrelease RightArrow");
        box = Within(game.Look(), "Caja de dialogo");
        Assert.Equal("\"Maria\"", Seen(box, "Nombre"));
        Assert.Equal("\"¡Alex! Cuidado, hay bandidos en el camino.\"", Seen(box, "Texto"));
        Assert.Equal((-1.55f, 0.67f), At(game.Look(), "Jugador"));
        // After 0.8 s the path event's line is still being typed, and it only ends in "?" once
        // Space completes it.
        game.Play("key Space\nhold DownArrow\nwait 0.8");
        string typing = Seen(game.Look(), "Texto");
        Assert.Matches("^\"Aqui .*[^?]\"$", typing);
        game.Play("wait 0.3\nrelease DownArrow\nkey Space");
        Assert.Equal("\"Aqui hay huellas recientes, ¿seran de los bandidos?\"", Seen(game.Look(), "Texto"));
        (float x, float y) stopped = At(game.Look(), "Jugador");
        // The event stops the player at about y = -1.5, even though the down arrow was still held.
        Assert.InRange(stopped.y, -1.6f, -1.4f);
        game.Play("key Space\nwait 0.1");
        Assert.Null(Seen(game.Look(), "Caja de dialogo"));
        Assert.Null(Seen(game.Look(), "Evento del camino"));
        // After the event has been shown once, crossing its zone again opens no dialogue. The net
        // downward walk then takes the player more than 0.5 below the stop.
        game.Play("hold UpArrow\nwait 0.2\nrelease UpArrow\nhold DownArrow\nwait 0.4\nrelease DownArrow");
        Assert.Null(Seen(game.Look(), "Caja de dialogo"));
        Assert.True(At(game.Look(), "Jugador").y < stopped.y - 0.5f);
    }

    [Fact]
    public void ReturnFacingTheSignDescribesItAndSpacePagesToTheEnd()
    {
        var game = new Game();
        // Walking up for 0.5 s leaves the player facing the sign. Return opens the description,
        // each Space pages on, and a Space after the last page closes it.
        game.Play(InWorld + "hold UpArrow\nwait 0.5\nrelease UpArrow\nkey Return");
        string box = Within(game.Look(), "Caja de descripcion");
        Assert.Equal("\"Cartel\"", Seen(box, "Nombre del objeto"));
        Assert.Equal("\"Bienvenido al valle.\"", Seen(box, "Descripcion del objeto"));
        game.Play("key Space");
        Assert.Equal("\"Al este, el camino del bosque.\"", Seen(game.Look(), "Descripcion del objeto"));
        game.Play("key Space");
        Assert.Null(Seen(game.Look(), "Caja de descripcion"));
    }

    [Fact]
    public void ReturnDescribesNothingWhenThePlayerTurnsAway()
    {
        var game = new Game();
        // A single key press turns the player to face down without walking, so Return finds
        // nothing to describe.
        game.Play(InWorld + "hold UpArrow\nwait 0.5\nrelease UpArrow\nkey DownArrow\nkey Return");
        Assert.Null(Seen(game.Look(), "Caja de descripcion"));
    }

    [Fact]
    public void SavingWritesPositionDirectionDifficultyAndShownEvents()
    {
        var game = new Game();
        game.Play(InWorld + PathEvent + "click Guardar");
        SaveData data = SaveManager.MyInstance.Load(game.Path("profile1.mau"));
        // The screen prints positions to two decimals, so the saved floats are rounded to match.
        Assert.Equal(At(game.Look(), "Jugador"), (MathF.Round(data.MyPlayerData.MyPos_x, 2), MathF.Round(data.MyPlayerData.MyPos_y, 2)));
        Assert.Equal((0f, -1f), (data.MyPlayerData.MyDir_x, data.MyPlayerData.MyDir_y));
        Assert.Equal("Normal", data.MyProfileData.MyDifficulty);
        // Both event IDs must be saved as shown. They are sorted because the order of MyEvents is
        // not part of the check.
        Assert.Equal(new[] { (1, true), (2, true) }, data.MyEvents.Select(e => (e.MyID, e.IsAlreadyShown)).OrderBy(e => e.MyID));
    }

    [Fact]
    public void TheEnemyChasesThePlayerInItsAreaAndStopsWhenThePlayerLeaves()
    {
        var game = new Game();
        game.Play(InWorld + "hold RightArrow\nwait 1.7\nrelease RightArrow\nwait 0.3");
        float chasing = At(game.Look(), "Bandido").x;
        // After 1.7 s of walking right, the player is inside the enemy's area, and the enemy has
        // moved to between 4.5 and 5.8.
        Assert.InRange(chasing, 4.5f, 5.8f);
        game.Play("hold LeftArrow\nwait 2.5\nrelease LeftArrow\nwait 0.5");
        float left = At(game.Look(), "Bandido").x;
        // Once the player walks back out, the enemy has moved more than 1 to the left, and then it
        // stays still for 2 s.
        Assert.True(left < chasing - 1);
        game.Play("wait 2");
        Assert.Equal(left, At(game.Look(), "Bandido").x);
    }

    [Fact]
    public void TouchingTheEnemyAfterTheImmunityStopsBothAndShowsTheBattlePopUpBeforeTheBattle()
    {
        var game = new Game();
        // The 3 s wait outlasts the immunity, so walking right for 2.2 s reaches the enemy.
        game.Play(InWorld + "wait 3\nhold RightArrow\nwait 2.2");
        string popup = Within(game.Look(), "StartBattlePopUp");
        Assert.Equal("\"Alex\"", Seen(popup, "Nombre del jugador"));
        Assert.Equal("\"Bandido\"", Seen(popup, "Nombre del enemigo"));
        // Appending "," means only an alpha of exactly 0 matches. For example, "alpha 0.5," does
        // not contain "alpha 0,", so a half-faded pop-up passes.
        Assert.DoesNotContain("alpha 0,", Seen(popup, "StartBattlePopUp") + ",");
        (float, float) player = At(game.Look(), "Jugador"), enemy = At(game.Look(), "Bandido");
        game.Play("wait 0.5");
        // Player and enemy keep their positions for 0.5 s even with RightArrow still held.
        Assert.Equal(player, At(game.Look(), "Jugador"));
        Assert.Equal(enemy, At(game.Look(), "Bandido"));
        Assert.Contains("scene: Battle", game.Play("release RightArrow\nwait 2"));
    }

    [Fact]
    public void TheImmunityCanBeRestartedAndTheCameraPlaced()
    {
        var game = new Game();
        game.Play(InWorld + "wait 3");
        // Restarting the immunity gives the walk into the enemy no Battle.
        PlayerController.MyInstance.CompleteInmunityTimeCounter();
        game.Play("hold RightArrow\nwait 2.5\nrelease RightArrow\nwait 2");
        Assert.DoesNotContain("scene: Battle", game.Output.ToString());
        // The camera position set here is read back unchanged on all three axes.
        CameraFollow.MyInstance.SetCameraPosition(new Vector3(1, 2, -10));
        Assert.Equal((1f, 2f, -10f), (CameraFollow.MyInstance.GetCameraPosition().x, CameraFollow.MyInstance.GetCameraPosition().y, CameraFollow.MyInstance.GetCameraPosition().z));
    }
}
