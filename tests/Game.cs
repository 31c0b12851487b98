/*
 * Starts the game as start/ does, with its data in a fresh temporary folder (or a given one), plays
 * console commands and reads what the game printed.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

sealed class Game
{
    public const string Title = "key Space\nwait 3\n";
    /// <summary>From the title to the Intro: a new game in slot 1, Normal.</summary>
    public static readonly string NewGame = NewGameIn(1);
    /// <summary>Through the Intro to the World, where the start dialogue shows its first line.</summary>
    public static readonly string ToWorld = NewGame + "key Space\nwait 4\nkey Space\nwait 4\nkey Space\nwait 3\nkey Space\nwait 2\n";
    public const string EndDialogue = "key Space\nwait 1\nkey Space\nwait 0.5\n";
    /// <summary>After the immunity, walks into the enemy and on to the Battle.</summary>
    public static readonly string ToBattle = ToWorld + EndDialogue + "wait 3\nhold RightArrow\nwait 3\nrelease RightArrow\nwait 2.5\n";

    public static string NewGameIn(int slot) => Title + "click Nueva partida\nwait 2\nclick Partida " + slot + "\nwait 2\nclick Normal\nwait 4\n";

    public readonly string Folder;
    public readonly StringBuilder Output = new StringBuilder(), Errors = new StringBuilder();

    public Game(string folder = null)
    {
        Folder = folder ?? Directory.CreateTempSubdirectory("game").FullName;
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Folder);
        Capture(Program.Start);
    }

    /// <summary>A new start on a data folder where each of the plays was played from a start of its own.</summary>
    public static Game After(params string[] plays)
    {
        var game = new Game();
        foreach (string play in plays)
        {
            game.Play(play);
            game = new Game(game.Folder);
        }
        return game;
    }

    public string Path(string file) => Folder + "/" + file;

    /// <summary>Plays the commands and returns what the game printed meanwhile.</summary>
    public string Play(string commands) => Capture(() => Program.Play(new StringReader(commands)));

    /// <summary>The screen as `look` prints it.</summary>
    public string Look() => Play("look");

    /// <summary>Looks every 0.1 s of game time until the screen shows the condition.</summary>
    public string Until(Func<string, bool> condition, double seconds = 10)
    {
        for (double t = 0; t <= seconds; t += 0.1)
        {
            string screen = Look();
            if (condition(screen)) return screen;
            Play("wait 0.1");
        }
        throw new Xunit.Sdk.XunitException("Not seen within " + seconds + " s:\n" + Look());
    }

    string Capture(Action action)
    {
        TextWriter output = Console.Out, error = Console.Error;
        var printed = new StringWriter();
        var errors = new StringWriter();
        Console.SetOut(printed);
        Console.SetError(errors);
        try { action(); }
        finally
        {
            Console.SetOut(output);
            Console.SetError(error);
        }
        Output.Append(printed);
        Errors.Append(errors);
        return printed.ToString();
    }

    /// <summary>What the screen shows of the first object of that name ("" for nothing), or null when it isn't shown.</summary>
    public static string Seen(string screen, string name)
    {
        Match m = Regex.Match(screen, "^ *" + Regex.Escape(name) + "(: (.*))?$", RegexOptions.Multiline);
        return m.Success ? m.Groups[2].Value : null;
    }

    /// <summary>The lines of the first object of that name and of everything under it.</summary>
    public static string Within(string screen, string name)
    {
        Match m = Regex.Match(screen, "^( *)" + Regex.Escape(name) + "(: .*)?\n(\\1 .*\n)*", RegexOptions.Multiline);
        return m.Success ? m.Value : null;
    }

    public static (float x, float y) At(string screen, string name)
    {
        Match m = Regex.Match(Seen(screen, name), @"at \((-?[\d.]+), (-?[\d.]+)\)");
        return (float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture));
    }
}
