/*
 * Stand-in for the post-processing stack (UnityEngine.Rendering.PostProcessing): a volume's
 * profile holds a list of effect settings, each with `active`. Nothing is rendered.
 */
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessEffectSettings : ScriptableObject
    {
        public bool active = true;
    }

    public sealed class PostProcessProfile : ScriptableObject
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();
    }

    public sealed class PostProcessVolume : Behaviour
    {
        public PostProcessProfile profile;
    }
}
