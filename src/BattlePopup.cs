/*
 * Fills the player and enemy names, then runs the shared pop-up fade sequence from PopUp.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;


public class BattlePopup : PopUp
{
    [SerializeField] TMP_Text playerText, enemyText;

    public void StartPopUp(string playerName, string enemyName, UnityAction onComplete)
    {
        playerText.text = playerName;
        enemyText.text = enemyName;
        ShowPopUp(onComplete);
    }
}
