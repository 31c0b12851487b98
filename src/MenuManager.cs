/*
 * Runs the main menu: the intro, navigation between panels, and the hand-off to gameplay. In the
 * intro, a key press fades the prompt and slides the logo into place. The main, saves, loads and
 * difficulty panels sit on a stack with the main panel at the bottom. Each Show method fades out
 * the current panel and, once that fade completes, fades in and pushes the next;
 * ReturnToPreviousPanel goes back one step. Choosing a difficulty freezes the background and
 * glitches the listed objects. When the first glitch completes, a video plays and the Intro scene
 * loads afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Rendering;

public class MenuManager : MonoBehaviour
{   
    private static MenuManager instance;
    public static MenuManager MyInstance
    {
        get 
        { 
            if(instance == null)
            {
                instance = FindObjectOfType<MenuManager>();
            }

            return instance; 
        }
    }

    /// <summary>
    /// The top entry is the panel currently shown. ReturnToPreviousPanel needs at least two
    /// entries, because it peeks again after popping.
    /// </summary>
    private Stack<Fadeable> panels = new Stack<Fadeable>();

    [SerializeField] private Fadeable pressKeyText;
    [SerializeField] private Fadeable mainButtons;
    [SerializeField] private Fadeable secundaryButtons;
    [SerializeField] private Fadeable mainMenuPanel;
    [SerializeField] private Fadeable difficultyPanel;
    [SerializeField] private Fadeable savesPanel;
    [SerializeField] private Fadeable loadsPanel;
    [SerializeField] private CanvasGroup continueButton;
    [SerializeField] private CanvasGroup loadGameButton;
    [SerializeField] private GameObject logo;
    [SerializeField] private Vector3 targetLogoPos;
    [SerializeField] private string musicName;

    [Header("Diffculty Panel")]
    public GameObject difficultyToolip;
    [SerializeField] private Animator bgAnimator;
    [SerializeField] private ParticleSystem firePSRight;
    [SerializeField] private ParticleSystem firePSLeft;
    [SerializeField] private Button[] difficultyButtons;
    [SerializeField] private GlitchEffect[] glitchables;

    [Header("Profiles Panel")]
    [SerializeField] private ProfileButton[] profiles;

    [Header("Glitch Settings")]
    [SerializeField] private float intensity;
    [SerializeField] private float duration = 1.5f;
    [SerializeField] private Vector2 maxOffset = new Vector2(20, 20);

    public GameObject screenCover;

    void Start()
    {
        SFXManager.MyInstance.PlayMusic(musicName);

        // Once menuStarted is true, the menu jumps straight to its final layout instead of waiting
        // for a key press.
        if(GameManager.MyInstance.menuStarted)
        {
            SkipStart();
        }

        panels.Push(mainMenuPanel);
        // Continue and Load are dimmed and unclickable when SaveManager reports no saved game.
        SetEnableButton(continueButton, SaveManager.MyInstance.IsAnyGameSaved());
        SetEnableButton(loadGameButton, SaveManager.MyInstance.IsAnyGameSaved());
    }

    private void Update()
    {
        HidePressKeyText();
    }

    public void ContinueGame()
    {
        // The save path comes from SaveManager, and the scene changes only in the video's
        // completion callback.
        GameManager.MyInstance.SetCurrentSavePath(SaveManager.MyInstance.GetContinuePath());
        VideoManager.MyInstance.PlayVideo(0, delegate
        {
            screenCover.SetActive(true);
            SceneChanger.MyInstance.ChangeScene("World");
        });
    }


    #region Diffculty Panel 

    public void FreezeEnviroment()
    {
        bgAnimator.enabled = false;
        firePSRight.Pause();
        firePSRight.Stop();
        firePSLeft.Pause();
        firePSLeft.Stop();
        SFXManager.MyInstance.StopMusic();
        // Disabling every difficulty button keeps a second choice from starting while the glitch
        // runs.
        foreach(Button button in difficultyButtons)
        {
            button.interactable = false;
        }

        // Every glitch uses the same settings, and only index 0's completion plays the video and
        // loads Intro. With an empty array, nothing leads to the scene change.
        for (int i = 0; i < glitchables.Length; i++)
        {
            if(i == 0)
            {
                glitchables[i].StartGlitch(duration, intensity, maxOffset, null, delegate
                {
                    VideoManager.MyInstance.PlayVideo(0, delegate
                    {
                        screenCover.SetActive(true);
                        SceneChanger.MyInstance.ChangeScene("Intro");
                    });
                });
            }
            else
            {
                glitchables[i].StartGlitch(duration, intensity, maxOffset, null, null);
            }
        }
    }
    #endregion

    #region Start Animations

    /// <summary>
    /// Puts the intro in its end state: the logo's animator is off, and the logo sits at its target
    /// position at scale 2. FadeInstantly flips the prompt and the main buttons from whatever
    /// visibility they have when the scene starts.
    /// </summary>
    private void SkipStart()
    {
        logo.GetComponent<Animator>().enabled = false;
        logo.GetComponent<Moveable>().MoveInstantly(targetLogoPos);
        logo.GetComponent<Moveable>().ScaleInstantly(new Vector3(2,2,1));
        pressKeyText.FadeInstantly();
        mainButtons.FadeInstantly();
    }

    void HidePressKeyText()
    {
        // Needs the prompt fully shown and the intro not yet passed. Setting menuStarted first
        // keeps later key presses from running this again.
        if(Input.anyKeyDown && !Input.GetMouseButtonDown(0) && !Input.GetMouseButtonDown(1) && !Input.GetMouseButtonDown(2) && pressKeyText.IsShown && !GameManager.MyInstance.menuStarted) // Excepto Click izquierdo, derecho y central
        {
            GameManager.MyInstance.menuStarted = true;
            pressKeyText.Fade(delegate
            {
                // The logo starts moving through onStart, when the prompt's fade begins, not when
                // it ends.
                MoveLogo(1.2f);
            }, null);
        }
    }

    /// <summary>
    /// The speed value is passed to SmoothMovement as the move's duration in seconds.
    /// </summary>
    void MoveLogo(float speed)
    {
        logo.GetComponent<Moveable>().SmoothMovement(targetLogoPos, speed, delegate
        {
            // The sound and the Shrink animation start as the slide begins, and the main buttons
            // fade in when it ends.
            SFXManager.MyInstance.PlaySound("glitch");
            logo.GetComponent<Animator>().SetBool("Shrink", true);
        }, delegate
        {
            mainButtons.Fade(null, null);
        });
    }
    #endregion

    #region Panels Management 

    public void ShowDifficultyPanel()
    {
        // Fades out the saves panel and pushes the difficulty panel above it, so returning leads
        // back to saves.
        savesPanel.Fade(null, delegate
        {
            FadeDifficultyPanel();
            // The push happens only when the outgoing fade completes, so a return before then
            // peeks the old top.
            panels.Push(difficultyPanel);
        });
    }

    public void ShowSavesPanel()
    {
        // The secondary buttons are flipped here, outside the panel stack.
        secundaryButtons.Fade(null, null);
        mainMenuPanel.Fade(null, delegate
        {
            FadeSavesPanel();
            panels.Push(savesPanel);
        });
    }

    public void ShowLoadsPanel()
    {
        secundaryButtons.Fade(null, null);
        mainMenuPanel.Fade(null, delegate
        {
            FadeLoadsPanel();
            panels.Push(loadsPanel);
        });
    }

    public void ReturnToPreviousPanel()
    {
        // Button states are refreshed here because a save may have been created since Start.
        SetEnableButton(continueButton, SaveManager.MyInstance.IsAnyGameSaved());
        SetEnableButton(loadGameButton, SaveManager.MyInstance.IsAnyGameSaved());
        // Fades out the top panel, then pops it and flips the new top, which was hidden when the
        // popped panel was shown. For example, the stack [main, saves] fades out saves, fades in
        // main and becomes [main].
        panels.Peek().Fade(null, delegate
        {
            panels.Pop();
            panels.Peek().Fade(null, null);
        });
    }

    public void FadeEntity(Fadeable entity)
    {
        entity.Fade(null, null);
    }

    public void FadeDifficultyPanel()
    {
        difficultyPanel.Fade(null, null);
    }

    public void FadeSavesPanel()
    {
        savesPanel.Fade(null, null);
    }

    public void FadeLoadsPanel()
    {
        loadsPanel.Fade(null, null);
    }

    void SetEnableButton(CanvasGroup button, bool isEnabled)
    {
        button.interactable = isEnabled;
        button.blocksRaycasts = isEnabled;
        // A disabled button stays visible at half alpha but takes no clicks or raycasts.
        button.alpha = (isEnabled) ? 1 : 0.5f;
    }

    #endregion

    #region Profile Panel

    public void EnableProfileButtons()
    {
        foreach (ProfileButton profileButton in profiles)
        {
            profileButton.Enable();
        }
    }

    public void DisableProfileButtons()
    {
        foreach (ProfileButton profileButton in profiles)
        {
            profileButton.Disable();
        }
    }

    #endregion
}
