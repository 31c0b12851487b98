/*
 * Runs the aiming phase of aim attacks: a coroutine hides the cursor and moves the crosshair image
 * to the mouse each frame. A left click on a living troop calls the attack's Shoot, and a right
 * click cancels. The loop ends when StopAiming deactivates the crosshair.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AimAttackSystem : MonoBehaviour
{
    private static AimAttackSystem instance;

    [SerializeField]
    private Image lookSniper;

    /// <summary>
    /// Looked up in the scene on first use and then cached; it stays null if no instance exists.
    /// </summary>
    public static AimAttackSystem MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<AimAttackSystem>();
            }

            return instance;
        }
    }

    public void StartAiming(Companion attacker, float attackMultiplier, int overdriveToConsume, AimAttack attack)
    {
        StartCoroutine(StartAimingCoroutine(attacker, attackMultiplier, overdriveToConsume, attack));
    }

    public void StopAiming()
    {
        Cursor.visible = true;
        lookSniper.gameObject.SetActive(false);
    }

    public IEnumerator StartAimingCoroutine(Companion attacker, float attackMultiplier, int overdriveToConsume, AimAttack attack)
    {
        Cursor.visible = false;
        lookSniper.gameObject.SetActive(true);

        // The crosshair's active state is the loop condition, so calling StopAiming from anywhere
        // ends the coroutine at its next check.
        while (lookSniper.gameObject.activeInHierarchy)
        {
            Vector3 lookPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y));
            lookPos.z = 0;

            lookSniper.transform.position = lookPos;

            if (Input.GetMouseButtonDown(0))
            {
                // A raycast with zero direction returns the collider under the clicked point.
                var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

                if (hit.collider != null)
                {
                    if (hit.collider.GetComponent<Troop>() != null)
                    {
                        if (hit.collider.GetComponent<HealthManager>().IsAlive)
                        {
                            attack.Shoot(attacker, attackMultiplier, overdriveToConsume, hit.collider.GetComponent<Troop>());
                            StopAiming();
                        }
                    }
                }
            }
            else if (Input.GetMouseButtonDown(1))
            {
                StopAiming();
            }

            yield return null;
        }
    }
}
