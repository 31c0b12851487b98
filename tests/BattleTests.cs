/*
 * The Battle (jobs 23 to 30), played from a new game, the public calls of jobs 31 and 32, and the
 * rules of health, attack and selection that the battle rests on.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Video;
using Xunit;
using static Game;

public class BattleTests
{
    /// <summary>
    /// Reads the current number of each "label: \"current/max" pair in the party panel, in screen
    /// order, so for PV the first entry is Maria's health and the second Leo's.
    /// </summary>
    static int[] Values(string screen, string label)
    {
        return Regex.Matches(Within(screen, "Panel del grupo"), label + ": \"(\\d+)/").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
    }

    /// <summary>
    /// Looks the object up by name through Engine.Find and returns its first component of type T.
    /// </summary>
    static T Of<T>(string name) => Engine.Find(name).GetComponent<T>();

    /// <summary>
    /// Reaching the battle gives companions at x -2 and -4 and troops at 2 and 4, all at y -100,
    /// both companions at 110 health and full overdrive, two habilities beside six empty slots, and
    /// a timer at 00:01 that two seconds of game time take to 00:03.
    /// </summary>
    [Fact]
    public void CompanionsAndTroopsStandOnTheirSpotsWithPartyStatsHabilitiesAndTimer()
    {
        var game = new Game();
        game.Play(ToBattle);
        string screen = game.Look();
        Assert.Equal((-2f, -100f), At(screen, "Maria"));
        Assert.Equal((-4f, -100f), At(screen, "Leo"));
        Assert.Equal((2f, -100f), At(screen, "Lobo"));
        Assert.Equal((4f, -100f), At(screen, "Cuervo"));
        Assert.Equal(new[] { 110, 110 }, Values(screen, "PV"));
        Assert.Equal(2, Regex.Matches(Within(screen, "Panel del grupo"), "OD: \"100/100\"").Count);
        string stats = Within(screen, "Estadisticas");
        Assert.Equal(new[] { "\"ATK 22\"", "\"DEF 20\"", "\"FOR 20\"", "\"FUE 20\"", "\"AGI 15\"" },
            new[] { "Ataque", "Defensa", "Fortaleza", "Fuerza", "Agilidad" }.Select(label => Seen(stats, label)));
        string holder = Within(screen, "Habilidades");
        Assert.NotNull(Seen(holder, "Disparo"));
        Assert.NotNull(Seen(holder, "Francotirador"));
        Assert.Equal(6, Regex.Matches(holder, "Hueco\\(Clone\\)").Count);
        Assert.Equal("\"00:01\"", Seen(screen, "Tiempo"));
        game.Play("wait 2");
        Assert.Equal("\"00:03\"", Seen(game.Look(), "Tiempo"));
    }

    /// <summary>
    /// Each companion fires once, Disparo at Lobo and, after Tab, Rafaga at Cuervo, each shot
    /// taking that companion's overdrive from 100 to 90.
    /// </summary>
    [Fact]
    public void TroopsHitCompanionsLessDefenceWithDamageNumbersRecoveringOverdriveAndBarsFlashWhenLow()
    {
        var game = new Game();
        game.Play(ToBattle + "click Disparo\nclick Lobo\nkey Tab\nclick Rafaga\nclick Cuervo");
        Assert.Equal(new[] { 90, 90 }, Values(game.Look(), "OD"));
        // The first screen with lost health already holds both troops' strikes: the 220 total
        // drops by 28 and 24, and each hit gives back 5 overdrive, 180 to 190.
        string screen = game.Until(s => Values(s, "PV").Sum() < 220);
        Assert.Equal(220 - 28 - 24, Values(screen, "PV").Sum());
        Assert.Equal(180 + 5 + 5, Values(screen, "OD").Sum());
        // The numbers shown are the hits before defence, 31 and 26, more than the health lost; the
        // alternation accepts them in either order.
        Assert.Matches("Daño\\(Clone\\): \"31\"(.|\n)*Daño\\(Clone\\): \"26\"|Daño\\(Clone\\): \"26\"(.|\n)*Daño\\(Clone\\): \"31\"", screen);
        // Waits for Lobo's attack bar to reach a scale of 0.29 or less, which the pattern
        // 0\.[0-2]\d? matches, then for its sprite to turn #FF9900.
        screen = game.Until(s => Regex.IsMatch(Within(Within(s, "Lobo"), "attack bar"), "scale \\(0\\.[0-2]\\d?, 1\\)\n *BarSprite: at"));
        Assert.Contains("BarSprite: color #FF9900", game.Until(s => Within(Within(s, "Lobo"), "attack bar").Contains("BarSprite: color")));
    }

    /// <summary>
    /// Tab passes the selection from Maria to Leo: halo, party-panel selector, stats icon and
    /// habilities all switch, and Disparo leaves the holder.
    /// </summary>
    [Fact]
    public void TabSelectsTheNextCompanionAndItsHaloStatsAndHabilities()
    {
        var game = new Game();
        game.Play(ToBattle + "key Tab");
        string screen = game.Look();
        Assert.Null(Seen(Within(screen, "Maria"), "Halo"));
        Assert.Equal("at (-4, -100), particles playing", Seen(Within(screen, "Leo"), "Halo"));
        string party = Within(screen, "Panel del grupo");
        Assert.Null(Seen(Within(party, "Maria"), "Selector"));
        Assert.NotNull(Seen(Within(party, "Leo"), "Selector"));
        Assert.Equal("sprite icono de Leo", Seen(Within(screen, "Estadisticas"), "Icono"));
        string holder = Within(screen, "Habilidades");
        Assert.NotNull(Seen(holder, "Rafaga"));
        Assert.NotNull(Seen(holder, "Tiro certero"));
        Assert.Null(Seen(holder, "Disparo"));
    }

    /// <summary>
    /// Fires one normal shot, then checks two refusals: a right click while aiming cancels it, so
    /// the next click on Lobo fires nothing, and a special with too little overdrive left starts no
    /// aim.
    /// </summary>
    [Fact]
    public void ANormalAimShootsAPointedTroopConsumingOverdriveWithACooldownARightClickCancelsAndLowOverdriveDoesNothing()
    {
        var game = new Game();
        game.Play(ToBattle + "click Disparo\npoint Lobo");
        string screen = game.Look();
        Assert.Contains(", cursor hidden,", screen);
        Assert.Equal((2f, -100f), At(screen, "Mira"));
        Assert.Contains("sound: gun", game.Play("click Lobo"));
        screen = game.Look();
        Assert.DoesNotContain("cursor hidden", screen);
        Assert.Null(Seen(screen, "Mira"));
        // The shot leaves Lobo's health bar at 0.78 of full, costs Maria 10 overdrive and starts a
        // 3 second cooldown shown on Disparo.
        Assert.Equal("at (2, -99.2), scale (0.78, 1)", Seen(Within(Within(screen, "Lobo"), "Health bar"), "Bar"));
        Assert.Equal(90, Values(screen, "OD")[0]);
        Assert.Equal("\"3\"", Seen(Within(screen, "Disparo"), "Timer text"));
        Assert.Equal("", Seen(Within(screen, "Disparo"), "Cover"));
        game.Play("wait 3.5\nclick Disparo\nrclick\nclick Lobo");
        Assert.Null(Seen(game.Look(), "Mira"));
        Assert.Single(Regex.Matches(game.Output.ToString(), "sound: gun"));
        game.Play("click Francotirador\nclick Cuervo\nwait 5.5\nclick Francotirador");
        screen = game.Look();
        // Sniping Cuervo and 5.5 s of troop hits leave Maria between 30 and 59 overdrive, so the
        // second Francotirador click must not aim.
        Assert.InRange(Values(screen, "OD")[0], 30, 59);
        Assert.Null(Seen(screen, "Mira"));
        Assert.Equal("alpha 0", Seen(Within(screen, "Francotirador"), "Cover"));
    }

    /// <summary>
    /// Half a second after the target click the pop-up is still sliding in from the left and no
    /// shot has sounded; by 1.1 s the sniper fires, the camera leaves (0, -100) within half a
    /// second, and Cuervo takes a red 100 and loses its health bar.
    /// </summary>
    [Fact]
    public void TheSpecialAimSlidesItsPopUpThenSnipesShakingTheCamera()
    {
        var game = new Game();
        game.Play(ToBattle + "click Francotirador\nclick Cuervo\nwait 0.5");
        float x = At(game.Look(), "SpecialAttackPopup").x;
        Assert.InRange(x, -999, -1);
        Assert.DoesNotContain("sound: sniper", game.Output.ToString());
        Assert.Contains("sound: sniper", game.Play("wait 0.6"));
        game.Until(s => At(s, "Camara de batalla") != (0, -100), 0.5);
        string cuervo = Within(game.Look(), "Cuervo");
        Assert.StartsWith("\"100\", color #FF0000", Seen(cuervo, "Daño(Clone)"));
        Assert.Null(Seen(cuervo, "Health bar"));
    }

    /// <summary>
    /// The win message shows within 2 s, the World loads 2.5 s later without the Bandido, and its
    /// defeated line fills the dialogue box.
    /// </summary>
    [Fact]
    public void KeyFWinsThenTheWorldHasNoEnemyAndPlaysItsDefeatedDialogue()
    {
        var game = new Game();
        game.Play(ToBattle + "key F");
        game.Until(s => Seen(s, "Mensaje") == "\"¡Has ganado!\"", 2);
        Assert.Contains("scene: World", game.Play("wait 2.5"));
        string screen = game.Look();
        Assert.Null(Seen(screen, "Bandido"));
        Assert.Equal("\"Bandido\"", Seen(screen, "Nombre"));
        Assert.Equal("\"Esta bien, me rindo. El camino es tuyo.\"", Seen(screen, "Texto"));
    }

    /// <summary>
    /// Left alone, the troops defeat both companions within 40 s; once back in the World and past
    /// its dialogue, holding DownArrow must move the player below y 0 with no errors logged.
    /// </summary>
    [Fact]
    public void LosingEveryCompanionShowsTheDefeatThenTheWorld()
    {
        var game = new Game();
        game.Play(ToBattle);
        game.Until(s => Seen(s, "Mensaje") == "\"¡Has perdido!\"", 40);
        Assert.Contains("scene: World", game.Play("wait 2.5"));
        game.Play(EndDialogue + "wait 6\nhold DownArrow\nwait 0.5");
        Assert.True(At(game.Look(), "Jugador").y < 0);
        Assert.Equal("", game.Errors.ToString());
    }

    [Fact]
    public void AClickStartsTheKeySequenceJudgedInOrderThenScored()
    {
        var game = new Game();
        game.Play(ToBattle + "click");
        string[] keys = Regex.Matches(Within(game.Look(), "Teclas"), "(\\w+) Slot").Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(4, keys.Length);
        // Whichever of UpArrow and DownArrow differs from the second key, so the second press is
        // always wrong.
        string wrong = new[] { "UpArrow", "DownArrow" }.First(k => k != keys[1]);
        game.Play("key " + keys[0] + "\nkey " + wrong);
        string[] judged = Regex.Matches(Within(game.Look(), "Teclas"), "Slot: .*").Select(m => m.Value).ToArray();
        // #FFEB04 is Color.yellow through Color32 rounding: 0.92156863 × 255 = 235 (EB) and
        // 0.015686275 × 255 = 4.
        Assert.EndsWith("color #FFEB04", judged[0]);
        Assert.EndsWith("color #FF0000", judged[1]);
        Assert.DoesNotContain("color", judged[2]);
        game.Play("wait 2");
        string screen = game.Look();
        Assert.DoesNotContain("Slot", screen);
        Assert.Equal("\"Puntuacion: 100\"", Seen(screen, "Puntuacion"));
    }

    /// <summary>
    /// A new LoadingManager loads SceneChanger's next scene within 0.1 s; the end-of-scene video
    /// keeps playing across its scene load and stops one more second later, the stub clip's length.
    /// </summary>
    [Fact]
    public void TheLoadingManagerAndTheEndOfSceneVideoLoadTheirScenes()
    {
        var game = new Game();
        game.Play(Title);
        SceneChanger.MyInstance.nextSceneName = "Settings";
        new GameObject("Carga").AddComponent<LoadingManager>();
        Assert.Contains("scene: Settings", game.Play("wait 0.1"));
        VideoManager.MyInstance.PlayEndOfSceneVideo("Main Menu", 0);
        Assert.True(Object.FindObjectOfType<VideoPlayer>().isPlaying);
        Assert.Contains("scene: Main Menu", game.Play("wait 0.1"));
        Assert.True(Object.FindObjectOfType<VideoPlayer>().isPlaying);
        game.Play("wait 1");
        Assert.False(Object.FindObjectOfType<VideoPlayer>().isPlaying);
    }

    /// <summary>
    /// Stamina moves Maria's max health, 110 to 130 with 40 and down to 100 after removing 100;
    /// healing stops at that maximum and overdrive stays within 0 and 100. A troop that stops
    /// attacking keeps its attack bar unchanged for 6 s.
    /// </summary>
    [Fact]
    public void StaminaHealAndOverdriveCallsKeepTheirCapsAndATroopCanStopAttacking()
    {
        var game = new Game();
        game.Play(ToBattle);
        var health = Of<HealthManager>("Maria");
        Of<StaminaManager>("Maria").GainStamina(40);
        Assert.Equal(130, health.MyMaxHealth);
        Of<StaminaManager>("Maria").RemoveStamina(100);
        Assert.Equal(100, health.MyMaxHealth);
        health.Heal(500);
        Assert.Equal(100, health.MyCurrentHealth);
        var overdrive = Of<OverdriveManager>("Maria");
        overdrive.ConsumeOverdrive(150);
        Assert.Equal(0, overdrive.MyCurrentOverdrive);
        overdrive.GainOverdrive(500);
        Assert.Equal(100, overdrive.MyCurrentOverdrive);
        Assert.Equal(new[] { 100, 100 }, Values(game.Look(), "OD"));
        Of<Troop>("Lobo").StopAttacking();
        string bar = Seen(Within(Within(game.Look(), "Lobo"), "attack bar"), "Bar");
        game.Play("wait 6");
        Assert.Equal(bar, Seen(Within(Within(game.Look(), "Lobo"), "attack bar"), "Bar"));
    }

    [Fact]
    public void AMenuEntityFadesAndTheCircularArrayStepsBackAndKeepsItsSelectionAfterARemoval()
    {
        var game = new Game();
        game.Play(Title);
        MenuManager.MyInstance.FadeEntity(Of<Fadeable>("Panel de cargas"));
        game.Play("wait 1");
        Assert.Equal("", Seen(game.Look(), "Panel de cargas"));
        // Previous from the first item wraps to the last; removing another item, or one just
        // added, keeps the current item; after Next moves from b to c, removing b keeps c;
        // removing an absent item changes nothing.
        var array = new CircularArray<string>();
        foreach (string s in new[] { "a", "b" }) array.Add(s);
        array.Previous();
        Assert.Equal("b", array.Peek());
        array.Remove("a");
        Assert.Equal("b", array.Peek());
        array.Add("c");
        array.Remove("c");
        Assert.Equal("b", array.Peek());
        foreach (string s in new[] { "c", "d", "e" }) array.Add(s);
        array.Next();
        array.Remove("b");
        Assert.Equal("c", array.Peek());
        array.Remove("x");
        Assert.Equal("c", array.Peek());
    }

    /// <summary>
    /// Maria in the world: a hit of 31 takes 28. Raising defence to 1000 caps the cut at 80%, so 50
    /// takes 10, and a set percentage of 2 gives the same 10. GetRealDamage caps an amount at the
    /// health left, 500 becoming the 62 left and 40 staying 40. Strength 100 adds 10 to the base
    /// attack of 20.
    /// </summary>
    [Fact]
    public void DamageIsLessDefenceCappedAtEightyPercentAndTheShownDamageAtTheHealthLeft()
    {
        var game = new Game();
        game.Play(ToWorld);
        var health = Of<HealthManager>("Maria(Clone)");
        health.Damage(31);
        Assert.Equal(110 - 28, health.MyCurrentHealth);
        health.UpdateDefensePercent(1000);
        health.Damage(50);
        Assert.Equal(82 - 10, health.MyCurrentHealth);
        health.MyDefensePercentage = 2;
        health.Damage(50);
        Assert.Equal(72 - 10, health.MyCurrentHealth);
        Assert.Equal(62, health.GetRealDamage(500));
        Assert.Equal(40, health.GetRealDamage(40));
        Of<AttackManager>("Maria(Clone)").UpdateStrengthAttack(100);
        Assert.Equal(20 + 10, Of<AttackManager>("Maria(Clone)").MyCurrentAttack);
    }

    /// <summary>
    /// A companion brought to zero stays at 1 health, out of the fight: the selection and
    /// habilities move to Leo, and both troops then strike him for 28 and 24.
    /// </summary>
    [Fact]
    public async Task AFallenCompanionStaysAtOneHealthAndTheSelectionAndTheTroopsMoveOn()
    {
        var game = new Game();
        game.Play(ToBattle);
        Of<HealthManager>("Maria").Damage(1000);
        string screen = game.Look();
        Assert.Equal(new[] { 1, 110 }, Values(screen, "PV"));
        Assert.NotNull(Seen(Within(Within(screen, "Panel del grupo"), "Leo"), "Selector"));
        Assert.NotNull(Seen(Within(screen, "Habilidades"), "Rafaga"));
        screen = game.Until(s => Values(s, "PV")[1] < 110);
        Assert.Equal(new[] { 1, 110 - 28 - 24 }, Values(screen, "PV"));
        Of<HealthManager>("Leo").MyCurrentHealth = 1;
        // Runs the next 5.5 s on a task raced against a 10 s real-time delay, so a game loop that
        // never returns after the last companion falls fails the test instead of hanging it.
        Task play = Task.Run(() => game.Play("wait 5.5"));
        Assert.True(await Task.WhenAny(play, Task.Delay(10000)) == play, "the troop striking after the last companion fell never ended");
        Assert.Equal("\"¡Has perdido!\"", Seen(game.Look(), "Mensaje"));
    }
}
