/*
 * Stand-in for TextMeshPro (TMPro): a text with colour, size and font asset, and a dropdown whose
 * value is clamped to its options.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject { }

    public class TMP_Text : Graphic
    {
        [SerializeField] string m_text = "";
        [SerializeField] float m_fontSize = 36;
        [SerializeField] TMP_FontAsset m_fontAsset;
        public string text { get => m_text; set => m_text = value; }
        public float fontSize { get => m_fontSize; set => m_fontSize = value; }
        public TMP_FontAsset font { get => m_fontAsset; set => m_fontAsset = value; }
    }

    public class TMP_Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
        }

        [SerializeField] List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] int m_Value;

        public List<OptionData> options => m_Options;
        public int value { get => m_Value; set => m_Value = System.Math.Max(0, System.Math.Min(value, options.Count - 1)); }

        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
        }

        public void AddOptions(List<string> options)
        {
            foreach (string option in options) m_Options.Add(new OptionData { text = option });
        }

        /// <summary>The caption always shows the chosen option here.</summary>
        public void RefreshShownValue() { }
    }
}
