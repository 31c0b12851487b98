/*
 * Keeps the camera smoothly tracking a target Transform in x and y while keeping its own z. It
 * also exposes a lazily found singleton and direct position get and set. Start snaps to the target
 * once, then Update eases toward it every frame.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private static CameraFollow instance;

    public static CameraFollow MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<CameraFollow>();
            }

            return instance;
        }
    }

    [SerializeField]
    private float cameraSpeed = 4;

    [SerializeField]
    private Transform followTarget;

    private Vector3 targetPosition;

    /// <summary>
    /// Snapping first avoids an initial glide from wherever the camera was placed in the scene.
    /// </summary>
    void Start()
    {
        targetPosition = new Vector3(followTarget.transform.position.x, followTarget.transform.position.y, transform.position.z);
        transform.position = targetPosition;

        instance = this;
    }

    void Update()
    {
        targetPosition = new Vector3(followTarget.transform.position.x, followTarget.transform.position.y, transform.position.z);
        // The Lerp factor is cameraSpeed times frame time, e.g. 4 × 0.016 = 0.064, so each frame
        // covers about 6% of the remaining gap; factors above 1 are clamped, which snaps to the
        // target.
        transform.position = Vector3.Lerp(transform.position, targetPosition, cameraSpeed * Time.deltaTime);
    }

    public void SetCameraPosition(Vector3 pos)
    {
        gameObject.transform.position = pos;
    }

    public Vector3 GetCameraPosition()
    {
        return gameObject.transform.position;
    }
}
