/*
 * Shows a WorldObject's description text one page at a time in a dialog box. A DescriptionZone
 * sets itself as currentDZ and sets canDescribe. Update then starts a description on Return, but
 * only when no dialogue is active and the player faces the zone. StartDescription queues the
 * object's pages and shows the first, and each Space press shows the next. When the queue is
 * empty, EndDescription runs the stored callback once, calls ContinueMoving and hides the box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class DescriptionSystem : MonoBehaviour
{
    private static DescriptionSystem instance;
    public static DescriptionSystem MyInstance
    {
        get 
        {
            if(instance == null)
            {
                instance = FindObjectOfType<DescriptionSystem>();
            }

            return instance;
        }
    }

    public Text objectName;
    public Text objectDescription;
    public Font defaultFont;
    public bool descriptionActive;
    public bool canDescribe;
    public GameObject descriptionBox;

    public UnityAction OnDescriptionComplete;

    public DescriptionZone currentDZ;

    public Queue<WorldObject.Info> descriptionInfo = new Queue<WorldObject.Info>();

    public void StartDescription(WorldObject obj, UnityAction onDescriptionComplete)
    {        
        // A callback is stored only if none is pending, so a second start before the first ends
        // keeps the earlier callback.
        if(OnDescriptionComplete == null)
        {
            OnDescriptionComplete = onDescriptionComplete;
        }

        descriptionActive = true;

        objectName.text = obj.MyName;

        EnqueueDescription(obj);
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space) && descriptionActive)
        {
            // Pressing Space on the last page closes the box, because DequeueDescription finds the
            // queue empty.
            DequeueDescription();
        }

        if(canDescribe && currentDZ != null && DialogueManager.MyInstance.IsDialogueActive == false && Input.GetKeyDown(KeyCode.Return) && currentDZ.IsLookingAt())
        {
            StartDescription(currentDZ.obj, null);
        }
    }

    public void EnqueueDescription(WorldObject obj)
    {
        EnableDescription();

        // Clearing drops pages left over from an earlier description, so they are not shown after
        // this object's pages.
        descriptionInfo.Clear();

        foreach(WorldObject.Info info in obj.objectInfo)
        {
            descriptionInfo.Enqueue(info);
        }

        DequeueDescription();
    }

    public void DequeueDescription()
    {
        // An object with no Info entries opens and closes the box in the same call, and the
        // callback still runs.
        if(descriptionInfo.Count == 0)
        {
            EndDescription();
            return;
        }

        WorldObject.Info info = descriptionInfo.Dequeue();
        objectDescription.text = info.myText;
    }

    public void EnableDescription()
    {
        PlayerController.MyInstance.StopMoving();
        descriptionBox.SetActive(true);
        descriptionActive = true;
    }

    public void EndDescription()
    {
        if(OnDescriptionComplete != null)
        {
            OnDescriptionComplete.Invoke();
        }

        // Cleared after invoking so that the next description can store a new callback.
        OnDescriptionComplete = null;

        PlayerController.MyInstance.ContinueMoving();
        descriptionActive = false;
        descriptionBox.SetActive(false);
    }
}
