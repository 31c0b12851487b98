/*
 * Runs animated scene changes. ChangeScene records the target and sets the chosen transition
 * animator's Started flag, and SceneTransition forwards the fade start and fade end back here. At
 * fade start, settings are loaded in the Main Menu and Settings scenes. At fade end, a one-shot
 * onSceneChanged callback runs before the target scene is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChanger : MonoBehaviour {

    private static SceneChanger instance;


    public UnityEngine.Events.UnityAction onSceneChanged;
    public UnityEngine.Events.UnityAction onSceneStarted;

    public static SceneChanger MyInstance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<SceneChanger>();

            return instance;
        }
    }

    public bool IsCreated
    {
        get
        {
            return created;
        }
    }

    public string nextSceneName = "";
    [SerializeField] Animator[] transitions;

    private int transitionIndex;

    private bool created;
    // Use this for initialization
    void Start () {
        created = true;
    }
    public void OnFadeStart(){
        string path = Application.persistentDataPath +"/settings.mau";
    
        if(SceneManager.GetActiveScene().name ==  "Main Menu"){
            if(SaveSystem.PathExists(path)){

                SaveManager.MyInstance.LoadSettings();

            }
        }else if(SceneManager.GetActiveScene().name ==  "Settings")
        {
            // The Settings scene creates settings.mau from current values if it is missing, so
            // LoadSettings below has a file to read.
            if(!SaveSystem.PathExists(path)){

                SaveManager.MyInstance.SaveSettings();

            }
            SaveManager.MyInstance.LoadSettings();


        }


    }

    public void OnFadeComplete(){

        if(onSceneChanged != null){
            onSceneChanged.Invoke();
            // Cleared after one call, so a callback registered for one change does not run on the
            // next.
            onSceneChanged = null;
        }


        transitions[transitionIndex].SetBool("Started", false);
          
        SceneManager.LoadScene(nextSceneName);

        

    }

    public void ChangeScene(string sceneName){
        nextSceneName = sceneName;
        transitions[transitionIndex].SetBool("Started", true);
    }


    public void ChangeTransition(int transitionIndex){
        this.transitionIndex = transitionIndex;
    }
}
