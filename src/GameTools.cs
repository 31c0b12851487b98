/*
 * Scene-wide helpers. They scale UI sizes by the ratio of a 3840x2160 reference to the current
 * screen, instantiate prefabs with that scaling, and react to either one key or any other
 * non-mouse key pressed in the same frame.
 */
using UnityEngine.Events;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameTools : MonoBehaviour
{
    private static GameTools instance;
    public static GameTools MyInstance
    {
        get 
        { 
            if(instance == null)
            {
                instance = FindObjectOfType<GameTools>();
            }

            return instance; 
        }
    }

    public Vector2 ScaleFactor()
    {
        Vector2 scaleFactor;

        Vector2 screen;
        screen.x = Screen.width;
        screen.y = Screen.height;

        // At 1920x1080 both factors are 2, so sizes double on that screen compared with the
        // reference.
        scaleFactor.x = 3840 / screen.x; //Our game is optimized for this resolution
        scaleFactor.y = 2160 / screen.y;

        return scaleFactor;
    }

    public GameObject InstantiateObject(GameObject obj, Transform parent)
    {
        GameObject clone = Instantiate(obj, parent);
        // This overload needs a RectTransform on the clone, because it multiplies sizeDelta by
        // ScaleFactor on each axis.
        clone.GetComponent<RectTransform>().sizeDelta *= ScaleFactor();
        return clone;
    }

    public GameObject InstantiateObject(GameObject obj, Vector3 position, Transform parent)
    {
        GameObject clone = Instantiate(obj, position, Quaternion.identity, parent);
        
        // This overload also accepts non-UI prefabs, scaling only when a RectTransform is present.
        if(clone.GetComponent<RectTransform>() != null)
        {
            clone.GetComponent<RectTransform>().sizeDelta *= ScaleFactor();
        }

        return clone;
    }

    public void KeyPressedAction(KeyCode keyCode, UnityAction onPressed, UnityAction onNotPressed) //Invokes onPressed if the given key is pressed, else if it is other key
    {                                                                                            //not just the mouse buttons ones pressed, invokes onNotPressed
        // Reads this frame's key-down state, so it has to be called every frame to catch presses.
        if(Input.GetKeyDown(keyCode))
        {
            if(onPressed != null)
            {
                onPressed.Invoke();
            }
        }
        else if(Input.anyKeyDown)
        {
            // Mouse button presses are excluded, so a click alone never triggers onNotPressed.
            if(Input.GetKeyDown(keyCode) == false && Input.GetMouseButtonDown(0) == false && Input.GetMouseButtonDown(1) == false && Input.GetMouseButtonDown(2) == false) // Excepto Click izquierdo, derecho y central
            {
                if(onNotPressed != null)
                {
                    onNotPressed.Invoke();
                }
            }
        }
    }
}
