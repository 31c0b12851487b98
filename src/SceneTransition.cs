/*
 * Relays its fade start and fade end calls to the SceneChanger singleton.
 */
using UnityEngine;

public class SceneTransition : MonoBehaviour {

	public void OnFadeStart(){
        SceneChanger.MyInstance.OnFadeStart();
    }
    public void OnFadeComplete(){
        SceneChanger.MyInstance.OnFadeComplete();
    }
}
