/*
 * Moves an object's local position either at once or smoothly over a given number of seconds, and
 * sets its scale at once. A smooth move calls onStart when it begins and onComplete when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Moveable : MonoBehaviour
{    
    IEnumerator SmoothMoveCoroutine(Vector3 endPos, float seconds, UnityAction onStart, UnityAction onComplete)
    {
        onStart?.Invoke();

        float t = 0;
        Vector3 startpos = transform.localPosition;

        while(t <= 1f)
        {
            // t rises by 1/seconds per second, and applying SmoothStep twice eases harder at both
            // ends than a single pass. On the last frame t is slightly above 1, which SmoothStep
            // clamps, so the object lands on endPos.
            t += Time.deltaTime / seconds;
            transform.localPosition = Vector3.Lerp (startpos, endPos, Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, t)));

            yield return null;
        }

        onComplete?.Invoke();
    }

    public void MoveInstantly(Vector3 endPos)
    {
        transform.localPosition = endPos;
    }

    public void ScaleInstantly(Vector3 scale)
    {
        transform.localScale = scale;
    }

    public void SmoothMovement(Vector3 endpos, float seconds, UnityAction onStart, UnityAction onComplete) //This is used toot mainly in the logo of the main menu
    {
        // A duration of zero or less does nothing: the object does not move and neither callback
        // runs.
        if(seconds > 0)
        {
            StartCoroutine(SmoothMoveCoroutine(endpos, seconds, onStart, onComplete));
        }
    }
}
