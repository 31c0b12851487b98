/*
 * A floating damage number: StartPopUp sets its text, colour and size. It resets it to its
 * parent's origin, then raises it every frame until the duration runs out and destroys it.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class DamagePopup : MonoBehaviour
{
    [SerializeField] float speed = 10f;
    float counter;
    int damage;
    [SerializeField] TMP_Text damageText;

    public void StartPopUp(float duration, float speed, int damage, Color32 color, int fontSize)
    {
        // Overrides the inspector default for this pop-up only.
        this.speed = speed;
        this.damage = damage;
        damageText.color = color;
        damageText.text = damage.ToString();
        damageText.fontSize = fontSize;

        counter = duration;
        transform.localPosition = Vector2.zero;
        StartCoroutine(StartPopupCoroutine());
    }

    IEnumerator StartPopupCoroutine()
    {
        while (counter > 0f)
        {
            // The rise is in world space, speed units per second, so speed 10 for a duration of 1
            // lifts it about 10 units.
            transform.position = new Vector3(transform.position.x, transform.position.y + (speed * Time.deltaTime), transform.position.z);
            counter -= Time.deltaTime;
            yield return null;
        }
        Destroy(gameObject);
    }
}
