/*
 * Marks a 2D trigger area where the player can read a WorldObject's description. Entering the area
 * while facing it registers the zone with DescriptionSystem, and any exit by the player clears it.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class DescriptionZone : MonoBehaviour
{
    public WorldObject obj;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Facing is checked here only at entry, and DescriptionSystem checks IsLookingAt again
        // before it starts.
        if(collision.tag == "Player" && IsLookingAt())
        {
            DescriptionSystem.MyInstance.currentDZ = this;
            DescriptionSystem.MyInstance.canDescribe = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            DescriptionSystem.MyInstance.currentDZ = null;
            DescriptionSystem.MyInstance.canDescribe = false;
        }
    }

    public bool IsLookingAt()
    {
        Vector2 lastPlayerMovement = PlayerController.MyInstance.MyLastMovement;
        Vector2 direction = GetDirection(PlayerController.MyInstance.transform.localPosition, gameObject.transform.localPosition);

        // The angle runs from 0 to 180 degrees between the last movement and the direction from
        // the player to the zone. For example, moving right (1,0) with the zone straight above
        // gives 90, which fails the check below.
        float angle = Vector2.Angle(lastPlayerMovement, direction);

        return angle < 90;
    }

    private Vector2 GetDirection(Vector2 a, Vector2 b)
    {
        return (b - a).normalized;
    }
}
