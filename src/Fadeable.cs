/*
 * Fades a CanvasGroup between hidden (alpha 0) and shown (alpha 1) over fadeTime seconds using
 * coroutines, or switches it at once. Fade chooses the direction from the current alpha: any
 * nonzero alpha fades out, and zero fades in. Show and Hide stop each other's running coroutine
 * through the stored showing and hiding enumerators. The fadingIn and fadingOut flags stop a
 * second fade in the same direction while one is running. The onStart and onComplete callbacks let
 * MenuManager chain one panel's fade after another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(CanvasGroup))]
public class Fadeable : MonoBehaviour
{
    private CanvasGroup canvasGroup;

    [SerializeField] private float fadeTime = 0.5f;

    /// <summary>
    /// Each flag is true from the start of its fade loop until the final alpha is set. A repeat
    /// call in the same direction during that time skips the loop and its onComplete.
    /// </summary>
    bool fadingIn, fadingOut;

    IEnumerator showing, hiding;

    public bool IsShown
    {
        // These are exact comparisons, so a group in the middle of a fade is neither shown nor
        // hidden.
        get { return canvasGroup.alpha == 1; }
    }

    public bool IsHidden
    {
        get { return canvasGroup.alpha == 0; }
    }

    private void Start()
    {
        // Fade, Show and Hide need Start to have run first. The Instantly methods fetch the group
        // themselves, so they also work earlier.
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public void Fade(UnityAction onStart, UnityAction onComplete)
    {
        // A partly visible group counts as visible, so an alpha of 0.3 fades out rather than in.
        if(canvasGroup.alpha != 0)
        {
            StartCoroutine(hiding = Hide(onStart, onComplete));
        }
        else
        {
            StartCoroutine(showing = Show(onStart, onComplete));
        }
    }

    public void Fade()
    {
        if(canvasGroup.alpha != 0)
        {
            StartCoroutine(hiding = Hide(null, null));
        }
        else
        {
            StartCoroutine(showing = Show(null, null));
        }
    }

    public IEnumerator Hide(UnityAction onStart, UnityAction onComplete)
    {
        // Interaction stops as soon as the hide begins, but the group keeps blocking raycasts
        // until the fade ends.
        canvasGroup.interactable = false;

        if(onStart != null)
        {
            onStart.Invoke();
        }

        // If a hide is already running, this call skips the fade and never calls onComplete,
        // although onStart has already run.
        if(!fadingOut)
        {
            fadingOut = true;
            fadingIn = false;
            // Stopping a running Show lets the hide reverse it from its current alpha.
            if (showing != null) StopCoroutine(showing);

            float startAlpha = canvasGroup.alpha;
            float progress = 0f;
            // Progress rises by 1/fadeTime per second. With fadeTime 0.5 at 60 fps, each frame
            // adds about 0.033, so the fade takes roughly 30 frames.
            float rate = 1f / fadeTime;

            while(progress < 1f)
            {
                if(canvasGroup != null)
                {
                    canvasGroup.alpha = Mathf.Lerp(startAlpha, 0f, progress);
                }

                progress += rate * Time.deltaTime;
                yield return null;
            }

            // Set exactly here because the loop exits before it lerps at a progress of 1.
            canvasGroup.alpha = 0f;
            canvasGroup.blocksRaycasts = false;
            fadingOut = false;

            if(onComplete != null)
            {
                onComplete.Invoke();
            }
        }
    }

    public IEnumerator Show(UnityAction onStart, UnityAction onComplete)
    {
        // The group becomes interactive right away, before it is visible, and blocks raycasts only
        // once it is fully shown.
        canvasGroup.interactable = true;

        if(onStart != null)
        {
            onStart.Invoke();
        }

        if(!fadingIn)
        {
            fadingOut = false;
            fadingIn = true;
            if (hiding != null) StopCoroutine(hiding);
            
            float startAlpha = canvasGroup.alpha;
            float progress = 0f;
            float rate = 1f / fadeTime;

            while(progress < 1f)
            {
                canvasGroup.alpha = Mathf.Lerp(startAlpha, 1f, progress);
                progress += rate * Time.deltaTime;
                yield return null;
            }

            canvasGroup.alpha = 1f;
            canvasGroup.blocksRaycasts = true;
            fadingIn = false;

            if(onComplete != null)
            {
                onComplete.Invoke();
            }
        }
    }

    /// <summary>
    /// Flips visibility at once, using the same direction rule as Fade. It does not stop a running
    /// Show or Hide coroutine.
    /// </summary>
    public void FadeInstantly()
    {
        canvasGroup = GetComponent<CanvasGroup>();

        if(canvasGroup.alpha != 0)
        {
            canvasGroup.alpha = 0f;
            canvasGroup.blocksRaycasts = false;
            fadingOut = false;
            canvasGroup.interactable = false;
        }
        else
        {
            canvasGroup.alpha = 1f;
            canvasGroup.blocksRaycasts = true;
            fadingIn = false;
            canvasGroup.interactable = true;
        }
    }

    /// <summary>
    /// Acts only when the group is fully hidden, so a partly faded group is left as it is.
    /// </summary>
    public void ShowInstantly()
    {
        canvasGroup = GetComponent<CanvasGroup>();

        if(canvasGroup.alpha == 0)
        {
            canvasGroup.alpha = 1f;
            canvasGroup.blocksRaycasts = true;
            fadingIn = false;
            canvasGroup.interactable = true;
        }
    }

    public void HideInstantly()
    {
        canvasGroup = GetComponent<CanvasGroup>();

        if(canvasGroup.alpha != 0)
        {
            canvasGroup.alpha = 0f;
            canvasGroup.blocksRaycasts = false;
            fadingOut = false;
            canvasGroup.interactable = false;
        }
    }
}
