using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingManager : MonoBehaviour {

    // Use this for initialization
    void Start () {
        StartCoroutine(LoadAsyncOperation());
	}
	


    IEnumerator LoadAsyncOperation(){

        AsyncOperation gameLoad = SceneManager.LoadSceneAsync(SceneChanger.MyInstance.nextSceneName);

        //we stay in the loop until the loading is complete
        while(gameLoad.progress < 1){
            yield return new WaitForEndOfFrame();
        }
    }
}
