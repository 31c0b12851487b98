/*
 * Asset listing cutscene steps, each with a text, an image and an optional sound clip, played in
 * array order.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "New Cutscene", menuName = "Cutscene")]
public class CutsceneBase : ScriptableObject
{
    public Info[] cutscene;

    [Serializable]
    public class Info
    {
        [TextArea(2,6)]
        public string myText;

        public Sprite myImage;

        public AudioClip mySoundClip;
    }
}
