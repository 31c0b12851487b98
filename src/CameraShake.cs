/*
 * Jitters the camera around a fixed point for a set time using coroutines. Shake starts one
 * coroutine per call. The shakes counter lets overlapping shakes share one saved resting position,
 * which the first shake captures and the last one to finish restores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    private static CameraShake instance;

    public static CameraShake MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<CameraShake>();
            }

            return instance;
        }
    }

    private Vector3 originalPos;

    private int shakes;

    private IEnumerator ShakeCoroutine(float duration, float magnitude)
    {
        if (shakes++ == 0) originalPos = transform.position;

        float elapsed = 0;

        while (elapsed < duration)
        {
            // Each frame draws a fresh offset in [-magnitude, magnitude] per axis around the saved
            // position instead of adding to the last one, so the offsets never accumulate.
            float x = Random.Range(-1f, 1f) * magnitude;
            float y = Random.Range(-1f, 1f) * magnitude;

            transform.localPosition = new Vector3(x + originalPos.x, y + originalPos.y, originalPos.z);

            elapsed += Time.deltaTime;

            yield return null;
        }

        if (--shakes == 0) transform.position = originalPos;
    }

    public void Shake(float duration, float magnitude)
    {
        StartCoroutine(ShakeCoroutine(duration, magnitude));
    }

}
