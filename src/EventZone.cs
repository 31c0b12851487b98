/*
 * Dialogue trigger that plays its dialogue once and then deactivates itself. It plays on Start
 * when playOnStart is set, or on collision with the Player. If alreadyShown is set beforehand, the
 * zone stays inactive.
 */
using UnityEngine;

public class EventZone : MonoBehaviour
{
    public int ID;

    [SerializeField]
    private DialogueBase db;

    public bool alreadyShown;

    [SerializeField]
    private bool playOnStart;

    private void Start()
    {
        if (playOnStart && !alreadyShown)
        {
            DialogueManager.MyInstance.StartDialogue(db);
        }

        if (playOnStart)
        {
            alreadyShown = true;
        }

        if (alreadyShown)
        {
            this.gameObject.SetActive(false);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (db != null)
        {
            if (collision.transform.tag == "Player")
            {
                // Passing null leaves any callback already pending in DialogueManager in place.
                DialogueManager.MyInstance.StartDialogue(db, null);
                alreadyShown = true;
                this.gameObject.SetActive(false);
            }
        }

    }
}
