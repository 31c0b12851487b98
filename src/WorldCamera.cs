/*
 * Lazily found singleton whose SetEnabled activates or deactivates the camera's GameObject; once
 * cached, the instance stays reachable while inactive.
 */
using UnityEngine;

public class WorldCamera : MonoBehaviour
{
    private static WorldCamera instance;

    public static WorldCamera MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<WorldCamera>();
            }

            return instance;
        }
    }

    public void SetEnabled(bool enabled)
    {
        gameObject.SetActive(enabled);
    }
}
