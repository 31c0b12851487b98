/*
 * Stand-in for UnityEngine's Camera, SpriteRenderer, Animator, AudioSource, ParticleSystem and the
 * placeholder assets (Sprite, Font, AudioClip, RuntimeAnimatorController), which carry a name only.
 * They keep their state; a sound that starts prints "sound: NAME".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Font : Object { }

    public class AudioClip : Object { }

    /// <summary>Holds the animator events: when bool P turns true, message M goes to the animator's object after t s.</summary>
    public class RuntimeAnimatorController : Object
    {
        internal readonly List<(string parameter, string message, float seconds)> events = new List<(string, string, float)>();

        public RuntimeAnimatorController OnBoolTrue(string parameter, string message, float seconds)
        {
            events.Add((parameter, message, seconds));
            return this;
        }
    }

    public class Camera : Behaviour
    {
        [SerializeField] float m_OrthographicSize = 5;

        /// <summary>The first active, enabled camera tagged MainCamera.</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        Vector2 HalfView => new Vector2(m_OrthographicSize * Screen.width / Screen.height, m_OrthographicSize);

        /// <summary>
        /// Treats every camera as orthographic, unrotated and filling the screen, unlike Unity's
        /// Camera, which applies its projection, rotation and viewport; with size 5 at 1920x1080,
        /// pixel x 1920 maps to the camera's x plus 8.89.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * HalfView.x, c.y + (position.y / Screen.height * 2 - 1) * HalfView.y, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(((position.x - c.x) / HalfView.x + 1) / 2 * Screen.width, ((position.y - c.y) / HalfView.y + 1) / 2 * Screen.height, position.z - c.z);
        }
    }

    public class SpriteRenderer : Behaviour
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController m_Controller;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public RuntimeAnimatorController runtimeAnimatorController { get => m_Controller; set => m_Controller = value; }

        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            parameters[name] = value;
            if (!value || was || m_Controller == null || !enabled) return;
            foreach (var e in m_Controller.events.Where(e => e.parameter == name))
            {
                Engine.Schedule(this, e.seconds, () => Engine.SendToObject(gameObject, e.message));
            }
        }

        public void SetFloat(string name, float value) => parameters[name] = value;
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1;
        [SerializeField] bool m_Loop;
        bool playing;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public bool isPlaying => playing;

        /// <summary>
        /// Only sets a flag and prints the clip's name: no audio plays, and isPlaying stays true
        /// until Stop, whereas in Unity it turns false once a non-looping clip ends.
        /// </summary>
        public void Play()
        {
            playing = true;
            Console.WriteLine("sound: " + clip?.name);
        }

        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip?.name);

        public void Stop() => playing = false;
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Pause() => playing = false;
        public void Stop() => playing = false;
    }
}
