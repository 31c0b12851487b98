/*
 * The "Intro" scene: a cutscene of a few lines, each with its image and voice, then "World".
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

static class Intro
{
    public static void Build()
    {
        Transform canvas = Ui("Lienzo", null).transform;
        var cutscene = new CutsceneBase
        {
            name = "Introduccion",
            cutscene = new[]
            {
                Line("Hace mucho tiempo, la paz reinaba en el valle.", "valle", "voz del valle"),
                Line("Hasta que una banda de ladrones, sin piedad, llego al camino.", "ladrones", "voz de los ladrones"),
                Line("Alex decidio que era hora de partir.", "partida", "voz de la partida"),
            }
        };
        Set(Thing("Cinematica", null, 0, 0, typeof(CutsceneManager)).GetComponent<CutsceneManager>(),
            "cutsceneText", UiText("Texto de la cinematica", canvas), "cutsceneImage", Ui<Image>("Imagen de la cinematica", canvas),
            "cutscene", cutscene, "nextSceneName", "World");
        Camera("Camara de la cinematica");
    }

    static CutsceneBase.Info Line(string text, string image, string voice)
    {
        return new CutsceneBase.Info { myText = text, myImage = Asset<Sprite>(image), mySoundClip = Asset<AudioClip>(voice) };
    }
}
