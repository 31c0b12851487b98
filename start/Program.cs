/*
 * The start: registers the scene builders, loads "Main Menu", then runs frames on console commands
 * read from standard input, one a line (see README.md). End of input ends the program.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        Play(Console.In);
    }

    /// <summary>Destroys what an earlier start left, registers the scenes and loads "Main Menu".</summary>
    public static void Start()
    {
        Engine.Reset();
        Prefabs.Reset();
        Engine.Register("Main Menu", MainMenu.Build);
        Engine.Register("Settings", Settings.Build);
        Engine.Register("Intro", Intro.Build);
        Engine.Register("World", World.Build);
        Engine.Register("Battle", Battle.Build);
        SceneManager.LoadScene("Main Menu");
        Engine.Frame();
    }

    public static void Play(TextReader input)
    {
        string line;
        while (!Engine.Quit && (line = input.ReadLine()) != null) Run(line.Trim());
    }

    static void Run(string line)
    {
        string[] words = line.Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "":
                return;
            case "wait":
                int frames = (int)Math.Round(double.Parse(argument, CultureInfo.InvariantCulture) * 60);
                for (int i = 0; i < frames && !Engine.Quit; i++) Engine.Frame();
                return;
            case "look":
                Look();
                return;
            case "key":
            case "hold":
            case "release":
                if (!Enum.TryParse(argument, true, out KeyCode key)) break;
                if (words[0] == "key") Engine.Press(key);
                else if (words[0] == "hold") Engine.Hold(key);
                else Engine.Release(key);
                Engine.Frame();
                return;
            case "point":
            case "click":
            case "rclick":
                if (argument != "")
                {
                    GameObject target = Engine.Find(argument);
                    if (target == null) break;
                    Engine.PointAt(target);
                }
                if (words[0] != "point") Engine.Click(words[0] == "click" ? 0 : 1);
                Engine.Frame();
                return;
            case "set":
                int split = argument.LastIndexOf(' ');
                if (split < 0 || !Set(Engine.Find(argument.Substring(0, split)), argument.Substring(split + 1))) break;
                Engine.Frame();
                return;
        }
        Console.Error.WriteLine("Not understood: " + line);
    }

    /// <summary>Moves the Slider, Toggle or TMP_Dropdown (by index or option text) on the object to the value.</summary>
    static bool Set(GameObject target, string value)
    {
        if (target == null) return false;
        if (target.GetComponent<Slider>() is Slider slider && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float number)) slider.value = number;
        else if (target.GetComponent<Toggle>() is Toggle toggle && bool.TryParse(value, out bool on)) toggle.isOn = on;
        else if (target.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown)
        {
            int index = dropdown.options.FindIndex(o => o.text == value);
            dropdown.value = index >= 0 ? index : int.TryParse(value, out index) ? index : dropdown.value;
        }
        else return false;
        return true;
    }

    /// <summary>Prints the screen: the active objects, indented by hierarchy, each with what a player sees of it.</summary>
    static void Look()
    {
        Console.WriteLine("screen " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? ", fullscreen" : "") + ", quality " + QualitySettings.GetQualityLevel()
            + (Cursor.visible ? "" : ", cursor hidden") + ", scene " + SceneManager.GetActiveScene().name);
        foreach (GameObject root in Engine.Roots()) Look(root.transform, "");
    }

    static void Look(Transform t, string indent)
    {
        GameObject go = t.gameObject;
        if (!go.activeSelf) return;
        var seen = new List<string>();
        string text = go.GetComponent<TMP_Text>()?.text ?? go.GetComponent<Text>()?.text;
        if (!string.IsNullOrEmpty(text)) seen.Add("\"" + text + "\"");
        if (go.GetComponent<Image>()?.sprite is Sprite image) seen.Add("sprite " + image.name);
        if (go.GetComponent<Graphic>() is Graphic graphic && graphic.color != Color.white) seen.Add("color " + Hex(graphic.color));
        if (go.GetComponent<SpriteRenderer>() is SpriteRenderer renderer)
        {
            if (renderer.sprite != null) seen.Add("sprite " + renderer.sprite.name);
            if (renderer.color != Color.white) seen.Add("color " + Hex(renderer.color));
            if (!renderer.enabled) seen.Add("hidden");
        }
        if (go.GetComponent<CanvasGroup>() is CanvasGroup group && group.alpha < 1) seen.Add("alpha " + Number(group.alpha));
        if (!(t is RectTransform) || t.localPosition.x != 0 || t.localPosition.y != 0) seen.Add("at (" + Number(t.position.x) + ", " + Number(t.position.y) + ")");
        if (t.localScale.x != 1 || t.localScale.y != 1) seen.Add("scale (" + Number(t.localScale.x) + ", " + Number(t.localScale.y) + ")");
        if (go.GetComponent<Button>() is Button button && !button.interactable) seen.Add("not interactable");
        if (go.GetComponent<Slider>() is Slider slider) seen.Add(Number(slider.value) + "/" + Number(slider.maxValue));
        if (go.GetComponent<Toggle>() is Toggle toggle) seen.Add(toggle.isOn ? "on" : "off");
        if (go.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown && dropdown.options.Count > 0) seen.Add("choice " + dropdown.options[dropdown.value].text);
        if (go.GetComponent<ParticleSystem>() is ParticleSystem particles && particles.isPlaying) seen.Add("particles playing");
        if (go.GetComponent<PostProcessVolume>() is PostProcessVolume volume) seen.AddRange(volume.profile.settings.Select(s => s.name + (s.active ? " on" : " off")));
        Console.WriteLine(indent + go.name + (seen.Count > 0 ? ": " + string.Join(", ", seen) : ""));
        for (int i = 0; i < t.childCount; i++) Look(t.GetChild(i), indent + "  ");
    }

    static string Number(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);

    static string Hex(Color c)
    {
        Color32 c32 = c;
        return "#" + c32.r.ToString("X2") + c32.g.ToString("X2") + c32.b.ToString("X2");
    }
}
