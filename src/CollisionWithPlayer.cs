/*
 * On physical contact with the Player, it stops the enemy's chase. Unless the player is immune, it
 * also freezes both, retags this enemy as "EnemyInBattle" and shows the battle popup, whose
 * completion callback loads the Battle scene.
 */
using UnityEngine;
using UnityEngine.Events;

public class CollisionWithPlayer : MonoBehaviour
{
    private EnemyAI AI;

    private void Awake()
    {
        AI = GetComponent<EnemyAI>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            StartBattle();
        }
    }

    private void StartBattle()
    {
        // The chase ends even when no battle starts.
        AI.EndChase();

        if (!PlayerController.MyInstance.IsInmune)
        {
            PlayerController.MyInstance.StopMoving();
            this.GetComponent<EnemyAI>().StopMoving();
            this.tag = "EnemyInBattle";
            BattlePopup battleStatus = PopUpSystem.MyInstance.GetPopUp("StartBattlePopUp") as BattlePopup;

            battleStatus.StartPopUp(Player.MyInstance.MyProfile.myName, GetComponent<Enemy>().MyProfile.myName, delegate ()
            {
                SceneChanger.MyInstance.ChangeScene("Battle");
            });
        }
    }
}
