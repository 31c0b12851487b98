/*
 * Plays video clips over the main camera with their sound routed to the voice AudioSource, so
 * video audio follows the voice volume. PlayVideo stops the music and can run a callback when the
 * clip ends. The end-of-scene path prepares the clip, plays it and starts loading the next scene,
 * stopping the video once it finishes. Update hides the video layer once a prepared clip has
 * stopped.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class VideoManager : MonoBehaviour
{
    [SerializeField] VideoClip[] videos;
    VideoPlayer videoPlayer;
    UnityAction onVideoComplete;

    static VideoManager instance;
    public static VideoManager MyInstance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<VideoManager>();
            return instance;
        }
    }
    private void Start()
    {
        videoPlayer = GetComponent<VideoPlayer>();
    }
    private void Update()
    {
        // The isPrepared check keeps the layer visible while a clip is still preparing. Setting
        // alpha to zero makes this run once per stopped clip.
        if (!videoPlayer.isPlaying && videoPlayer.isPrepared && videoPlayer.targetCameraAlpha != 0f)
        {
            videoPlayer.Stop();
            videoPlayer.targetCameraAlpha = 0f;
        }
    }
    public void PlayVideo(int index, UnityAction onComplete)
    {
        SFXManager.MyInstance.StopMusic();
        
        if(onComplete != null)
        {
            // The handler, added on the first call only, invokes the onComplete stored in onVideoComplete whenever the clip reaches its end.
            if (onVideoComplete == null) videoPlayer.loopPointReached += (VideoPlayer vp) => { onVideoComplete.Invoke(); };
            onVideoComplete = onComplete;
        }

        videoPlayer.SetTargetAudioSource(0, SFXManager.MyInstance.voiceAudioSource);
        videoPlayer.targetCamera = Camera.main;
        videoPlayer.clip = videos[index];
        videoPlayer.targetCameraAlpha = 1f;
        videoPlayer.Play();
    }
    public void PlayEndOfSceneVideo(string newSceneName ,int videoIndex)
    {
        StartCoroutine(PlayEndOfSceneVideoCoroutine(newSceneName, videoIndex));
    }
    IEnumerator PlayEndOfSceneVideoCoroutine(string newSceneName, int videoIndex)
    {
        
        videoPlayer.SetTargetAudioSource(0, SFXManager.MyInstance.voiceAudioSource);
        videoPlayer.targetCamera = Camera.main;
        videoPlayer.clip = videos[videoIndex];
        videoPlayer.targetCameraAlpha = 1f;

        // Playback starts only once preparation finishes; the scene load begins right after Play.
        videoPlayer.Prepare();
        while (!videoPlayer.isPrepared)
        {
            yield return null;
        }
        videoPlayer.Play();

        StartLoadingScene(newSceneName);
    }
    public IEnumerator StartLoadingSceneCoroutine(string newSceneName)
    {
        SceneManager.LoadSceneAsync(newSceneName);
        // The load was started first; this only waits for the video to end before stopping it.
        while (videoPlayer.isPlaying)
        {
            yield return null;
        }
        videoPlayer.Stop();
    }

    public void StartLoadingScene(string newSceneName) => StartCoroutine(StartLoadingSceneCoroutine(newSceneName));
    
}
