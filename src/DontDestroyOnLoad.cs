/*
 * Keeps this object across scene loads, or destroys it when PlayerController reports that it
 * already exists.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    private void Awake()
    {
        if (PlayerController.MyInstance.IsCreated)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(transform.gameObject);
        }
    }
}
