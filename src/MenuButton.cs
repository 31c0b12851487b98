/*
 * Actions for menu buttons: load a named scene through SceneChanger, ignoring an empty name, or
 * quit the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class MenuButton : UIButton
{
    public void GoToScene(string newSceneName)
    {
        if(newSceneName != "")
        {
            SceneChanger.MyInstance.ChangeScene(newSceneName);
        }
    }

    public void Quit()
    {
        Application.Quit();
    }
}
