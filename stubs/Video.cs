/*
 * Stand-in for UnityEngine.Video: a VideoPlayer plays its clip for clip.length seconds of game
 * time, printing "video: NAME", then raises loopPointReached and stops. Prepare makes it prepared.
 */
using System;

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        /// <summary>
        /// Every clip lasts one second here; Unity's length is the clip's own duration.
        /// </summary>
        public double length { get; } = 1;
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;

        [SerializeField] VideoClip m_Clip;
        int playCount;

        public VideoClip clip { get => m_Clip; set => m_Clip = value; }
        public Camera targetCamera { get; set; }
        public float targetCameraAlpha { get; set; } = 1;
        public bool isPlaying { get; private set; }
        public bool isPrepared { get; private set; }

        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }

        public void Prepare() => isPrepared = true;

        public void Play()
        {
            isPlaying = isPrepared = true;
            Console.WriteLine("video: " + clip.name);
            int play = ++playCount;
            Engine.Schedule(this, (float)clip.length, () =>
            {
                if (play != playCount || !isPlaying) return;
                isPlaying = false;
                loopPointReached?.Invoke(this);
            });
        }

        public void Stop()
        {
            isPlaying = isPrepared = false;
            playCount++;
        }
    }
}
