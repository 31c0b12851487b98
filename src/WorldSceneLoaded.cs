/*
 * On entering the world scene, re-enables the world camera and destroys every enemy marked
 * defeated. It then lets the player move unless a dialog box is open, and starts any pending
 * battle-finished dialogue, whose callback clears it.
 */
using UnityEngine;

public class WorldSceneLoaded : MonoBehaviour {
	// Use this for initialization
	void Start () {
        EnableWorldCamera();
        CleanEnemies();
        LetPlayerMove();
        ShowEndBattleDialogue();
	}
	
    private void CleanEnemies(){
        Enemy[] enemies = FindObjectsOfType<Enemy>();

        foreach (Enemy enemy in enemies)
        {
            if(enemy.IsDefeated)
                Destroy(enemy.gameObject);
        }
    }

    private void EnableWorldCamera(){
        WorldCamera.MyInstance.SetEnabled(true);
    }

    private void LetPlayerMove(){
        // This runs before the end-of-battle dialogue starts, so only a dialog box that is already
        // open keeps the player frozen.
        if(!DialogueManager.MyInstance.dialogBox.activeInHierarchy){
            PlayerController.MyInstance.ContinueMoving();
        }
    }

    private void ShowEndBattleDialogue(){
        DialogueBase dialogue = DialogueManager.MyInstance.MyBattleFinishedDialogue;
        if(dialogue != null){
            DialogueManager.MyInstance.StartDialogue(dialogue, delegate{
                DialogueManager.MyInstance.MyBattleFinishedDialogue = null;
            });
        }
    }
}
