/*
 * Fills a fixed row of eight ability slots. SetHabilities reparents the given UIHability objects
 * here and pads the remaining slots with empty placeholders. ClearHabilities sends the real
 * abilities back to their owners and destroys the placeholders.
 */
using System.Collections.Generic;
using UnityEngine;

public class HabilitiesHolder : MonoBehaviour
{
    [SerializeField]
    private GameObject emptHability;

    private int currentTrueHabilities = 0;

    public List<GameObject> habilities = new List<GameObject>();

    public void SetHabilities(List<UIHability> habilities)
    {
        for (int i = 0; i < habilities.Count; i++)
        {
            habilities[i].gameObject.transform.parent = transform;

            FormatTransform(habilities[i].gameObject);

            this.habilities.Add(habilities[i].gameObject);

            currentTrueHabilities++;
        }

        // Pads up to eight slots, e.g. 3 abilities add 5 placeholders; with more than eight
        // abilities, none are added.
        for (int i = 0; i < 8 - habilities.Count; i++)
        {
            this.habilities.Add(GameTools.MyInstance.InstantiateObject(emptHability, transform));
        }
    }

    public void ClearHabilities()
    {
        // Relies on the real abilities occupying the first currentTrueHabilities entries, as
        // SetHabilities adds them before the placeholders.
        for (int i = 0; i < currentTrueHabilities; i++)
        {
            habilities[i].GetComponent<UIHability>().ReturnToOwner();
        }

        for (int i = 0; i < 8 - currentTrueHabilities; i++)
        {
            Destroy(habilities[currentTrueHabilities + i]);
        }

        habilities.Clear();

        currentTrueHabilities = 0;
    }

    public void FormatTransform(GameObject gameObject)
    {
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 0);
        gameObject.transform.localScale = Vector3.one;
    }
}
