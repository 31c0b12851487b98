/*
 * Plays the assigned cutscene on Start, showing each step's image and typing its text one
 * character at a time. Space drives it: while a step is typing, a press completes the text and
 * stops the coroutine and the voice. Otherwise a press shows the next queued step, and once the
 * queue is empty it loads nextSceneName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CutsceneManager : MonoBehaviour
{
    [SerializeField]
    private float delay = 0.05f;

    [SerializeField]
    private Text cutsceneText;

    [SerializeField]
    private Image cutsceneImage;


    private Queue<CutsceneBase.Info> cutsceneInfo = new Queue<CutsceneBase.Info>();

    private string completeText;
    private bool isCurrentlyTyping;

    [SerializeField]
    private CutsceneBase cutscene;


    private void Start()
    {
        StartCutscene(cutscene);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            DequeueCutscene();
        }
    }

    [SerializeField]
    private string nextSceneName = "World";

    private void StartCutscene(CutsceneBase cb)
    {
        EnqueueCutscene(cb);
    }

    /// <summary>
    /// Clearing first means a restarted cutscene never mixes with leftover steps; the first step is
    /// shown immediately.
    /// </summary>
    private void EnqueueCutscene(CutsceneBase cb)
    {
        cutsceneInfo.Clear();

        foreach (var item in cb.cutscene)
        {
            cutsceneInfo.Enqueue(item);
        }

        DequeueCutscene();
    }

    private void DequeueCutscene()
    {
        if (isCurrentlyTyping)
        {
            CompleteText();
            StopAllCoroutines();
            SFXManager.MyInstance.StopVoice();
            isCurrentlyTyping = false;
            return;
        }

        if (cutsceneInfo.Count == 0)
        {
            EndCutscene();
            return;
        }

        CutsceneBase.Info info = cutsceneInfo.Dequeue();

        // completeText is kept so a skip can show the whole line at once.
        completeText = info.myText;
        cutsceneImage.sprite = info.myImage;

        StartCoroutine(TypeText(info));
    }

    private void CompleteText()
    {
        cutsceneText.text = completeText;
    }

    private void EndCutscene()
    {
        SceneChanger.MyInstance.ChangeScene(nextSceneName);
    }

    private IEnumerator TypeText(CutsceneBase.Info info)
    {
        cutsceneText.text = "";
        isCurrentlyTyping = true;

        if (info.mySoundClip != null)
        {
            SFXManager.MyInstance.PlayVoice(info.mySoundClip);
        }

        // The wait comes before each character, and a comma waits twice as long: with delay 0.05,
        // a comma appears after 0.1 seconds.
        foreach (char c in info.myText.ToCharArray())
        {
            if (c.Equals(','))
            {
                yield return new WaitForSeconds(delay * 2);
            }
            else
            {
                yield return new WaitForSeconds(delay);
            }

            cutsceneText.text += c;
        }
        // Only reached when typing finishes on its own; a skip clears the flag itself.
        isCurrentlyTyping = false;
    }


}
