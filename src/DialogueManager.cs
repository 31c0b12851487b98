/*
 * Shows character dialogue in a box, typing each line with the speaker's font, name, portrait and
 * voice. StartDialogue or EnqueueDialogue freezes the player, opens the box and queues the lines.
 * Space, only while the dialogue is active, either completes the line being typed or shows the
 * next one. After the last line, EndDialogue runs the stored callbacks, lets the player move and
 * hides the box.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DialogueManager : MonoBehaviour
{
    private static DialogueManager instance;

    public static DialogueManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<DialogueManager>();
            }

            return instance;
        }
    }

    public bool IsDialogueActive { get => dialogueActive; set { dialogueActive = value; } }


    public TMP_Text dialogueName;

    public TMP_Text dialogueText;

    public Image dialoguePortrait;

    public TMP_FontAsset defaultFont;

    public float delay = 0.01f;
    public float commaDelay = 0.01f;
    public float dotDelay = 0.01f;

    private bool dialogueActive;

    public Queue<DialogueBase.Info> dialogueInfo = new Queue<DialogueBase.Info>();

    public GameObject dialogBox;

    private bool isCurrentlyTyping;

    private string completeText;

    /// <summary>
    /// One-shot callback: StartDialogue sets it only when none is pending, and it is cleared after
    /// EndDialogue invokes it.
    /// </summary>
    public UnityAction OnDialogueComplete;

    /// <summary>
    /// Unlike OnDialogueComplete, this is never cleared here, so it runs at the end of every
    /// dialogue until a caller resets it.
    /// </summary>
    public UnityAction onTalkComplete;

    public DialogueBase battleFinishedDialogue;

    public void StartDialogue(DialogueBase db, UnityAction onDialogueComplete)
    {
        // A callback that is already pending wins; the new one, including null, is ignored until
        // EndDialogue clears the slot.
        if (OnDialogueComplete == null)
        {
            OnDialogueComplete = onDialogueComplete;
        }

       EnqueueDialogue(db);
    }

    public void StartDialogue(DialogueBase db)
    {
        EnqueueDialogue(db);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && IsDialogueActive)
        {
            DequeueDialogue();
        }
    }

    public void EnqueueDialogue(DialogueBase db)
    {
        EnableDialogue();
        // If a line is still typing, the DequeueDialogue call below only completes that line, so
        // the first new line waits for the next Space.
        dialogueInfo.Clear();

        foreach (var item in db.dialogueInfo)
        {
            dialogueInfo.Enqueue(item);
        }

        DequeueDialogue();
    }

    public void DequeueDialogue()
    {
        if (isCurrentlyTyping)
        {
            CompleteText();
            StopAllCoroutines();
            isCurrentlyTyping = false;
            return;
        }

        if (dialogueInfo.Count == 0)
        {
            EndDialogue();
            return;
        }

        DialogueBase.Info info = dialogueInfo.Dequeue();

        completeText = info.myText;

        // A speaker without a font falls back to defaultFont, so the previous speaker's font does
        // not carry over.
        if (info.character.myFont != null)
        {
            dialogueText.font = info.character.myFont;
        }
        else
        {
            dialogueText.font = defaultFont;
        }
        dialogueName.text = info.character.myName;
        dialoguePortrait.sprite = info.character.portrait;

        StartCoroutine(TypeText(info));
    }

    private IEnumerator TypeText(DialogueBase.Info info)
    {
        dialogueText.text = "";
        isCurrentlyTyping = true;

        foreach (char c in info.myText.ToCharArray())
        {
            // The character is shown before the wait, and the voice clip is played again through
            // PlayVoice for every character, spaces included.
            dialogueText.text += c;

            if (info.character.myVoice != null)
            {
                SFXManager.MyInstance.PlayVoice(info.character.myVoice);
            }

            // The pause after each character is commaDelay after ',', '?' or ';', dotDelay after
            // '.', and delay otherwise; with the defaults all three are 0.01 seconds.
            if (c.Equals(',') || c.Equals('?') || c.Equals(';'))
            {
                yield return new WaitForSeconds(commaDelay);
            }
            else if(c.Equals('.'))
            {
                yield return new WaitForSeconds(dotDelay);
            }
            else
            {
                yield return new WaitForSeconds(delay);
            }
        }

        isCurrentlyTyping = false;
    }

    private void CompleteText()
    {
        dialogueText.text = completeText;
    }

    public void EnableDialogue()
    {
        PlayerController.MyInstance.StopMoving();
        dialogBox.SetActive(true);
        IsDialogueActive = true;
    }

    /// <summary>
    /// Both callbacks run before the player is released and the box is hidden.
    /// </summary>
    public void EndDialogue()
    {
        if (OnDialogueComplete != null)
        {
            OnDialogueComplete();
        }

        if (onTalkComplete != null)
        {
            onTalkComplete();
        }

        OnDialogueComplete = null;
        PlayerController.MyInstance.ContinueMoving();

        IsDialogueActive = false;
        dialogBox.SetActive(false);
    }

    public void SetBattleFinishedDialogue(DialogueBase dialogue)
    {
        battleFinishedDialogue = dialogue;
    }

    public DialogueBase MyBattleFinishedDialogue
    {
        get { return battleFinishedDialogue; }
        set { battleFinishedDialogue = value; }
    }
}
