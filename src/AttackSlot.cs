/*
 * Marks one key in an attack sequence: holds the expected key and tints its Image yellow or red
 * once judged.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class AttackSlot : MonoBehaviour
{
    public KeyCode code;
    public void Correct()
    {
        GetComponent<Image>().color = Color.yellow; 
    }
    public void Incorrect()
    {
        GetComponent<Image>().color = Color.red;
    }
}
