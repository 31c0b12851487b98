using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///  Manages the battle.
/// </summary>
/// <seealso cref="UnityEngine.MonoBehaviour" />
public class BattleManager : MonoBehaviour
{
    /// <summary>
    /// Singleton of BattleManager
    /// </summary>
    private static BattleManager instance;
    public static BattleManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<BattleManager>();
            }

            return instance;
        }
    }

    /// <summary>
    /// The stats panel
    /// </summary>
    [SerializeField]
    private StatsPanel statsPanel;

    /// <summary>
    /// The party members container
    /// </summary>
    [SerializeField]
    private GameObject partyMembersContainer;

    /// <summary>
    /// The party ui pf
    /// </summary>
    [SerializeField]
    private GameObject partyUIPf;

    /// <summary>
    /// The player companions
    /// </summary>
    private CircularArray<GameObject> playerCompanions = new CircularArray<GameObject>();

    /// <summary>
    /// The enemy troops list
    /// </summary>
    private List<GameObject> enemyTroops = new List<GameObject>();

    private bool popUpShown;

    [SerializeField]
    private BattleTimer battleTimer;

    [SerializeField]
    private GameObject damagePopupPf;

    [SerializeField]
    private HabilitiesHolder habilitiesHolder;

    private Enemy enemy;

    /// <summary>
    /// Gets a value indicating whether [someone won].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [someone won]; otherwise, <c>false</c>.
    /// </value>
    public bool someoneWon
    {
        get
        {
            return playerCompanions.Count == 0 || enemyTroops.Count == 0;
        }
    }

    /// <summary>
    /// Called when [awake].
    /// </summary>
    private void Awake()
    {
        WorldCamera.MyInstance.SetEnabled(false);
        //Add player characters to circular array
        foreach (var plyChar in Player.MyInstance.characters)
        {
            playerCompanions.Add(plyChar);
        }

        enemy = GameObject.FindWithTag("EnemyInBattle").GetComponent<Enemy>();

        // Add enemy troops to the list
        foreach (var enemyCharacter in enemy.characters)
        {
            enemyTroops.Add(enemyCharacter);
        }
    }

    /// <summary>
    /// Called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    private void Start()
    {
        EnableCompanions();
        SetPlayerPartyUI();
        UpdateStatsUI(playerCompanions.First());
        UpdateHabilitiesUI(playerCompanions.First().GetComponent<Companion>());
		
        EnableTroops();
        battleTimer.StartTimer();
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            SelectNextCompanion();
        }

        if (Input.GetKeyDown(KeyCode.F))
        {
            KillAll();
        }

        if (someoneWon && !popUpShown)
        {
            EventPopup dialogPopup = PopUpSystem.MyInstance.GetPopUp("EndBattlePopUp") as EventPopup;
            popUpShown = true;
            dialogPopup.StartPopUp(playerCompanions.Count == 0 ? "¡Has perdido!" : "¡Has ganado!", () => FinishBattle());
        }
    }

    private void KillAll()
    {
        for (int i = enemyTroops.Count - 1; i >= 0; i--)
        {
            enemyTroops[i].GetComponent<HealthManager>().Damage(enemyTroops[i].GetComponent<HealthManager>().MyCurrentHealth);
        }
    }

    /// <summary>
    /// Finishes the battle.
    /// </summary>
    private void FinishBattle()
    {
		if(enemyTroops.Count == 0)
		{
			enemy.IsDefeated = true;

			if(enemy.MyDefeatedDialogue != null)
			{
				DialogueManager.MyInstance.SetBattleFinishedDialogue(enemy.MyDefeatedDialogue);
			}
		}

        enemyTroops.ForEach(troop => troop.GetComponent<Troop>().StopAttacking());
        SceneChanger.MyInstance.ChangeScene("World");
    }

    private void TroopsStartAttacking()
    {
        for (int i = 0; i < enemyTroops.Count; i++)
        {
            enemyTroops[i].GetComponent<Troop>().StartAttacking();
        }
    }

    /// <summary>
    /// Selects the next companion.
    /// </summary>
    private void SelectNextCompanion()
    {
        playerCompanions.Peek().GetComponent<Companion>().partyUI.GetComponent<PartyUI>().SetEnable(false);
        playerCompanions.Peek().GetComponent<Companion>().SetHaloEnabled(false);
        playerCompanions.Next();
        playerCompanions.Peek().GetComponent<Companion>().partyUI.GetComponent<PartyUI>().SetEnable(true);
        playerCompanions.Peek().GetComponent<Companion>().SetHaloEnabled(true);

        UpdateStatsUI(playerCompanions.Peek());
        UpdateHabilitiesUI(playerCompanions.Peek().GetComponent<Companion>());
    }

    private void EnableCompanions()
    {
        for (int i = 0; i < playerCompanions.Count; i++)
        {
            Companion currentCompanion = playerCompanions.GetIndex(i).GetComponent<Companion>();
            Formation playerFormation = FormationManager.MyInstance.GetPlayerFormation();

            currentCompanion.Setup
			(
				isEnabled: true, 
				haloEnabled: i == 0, 
				spot: playerFormation.spots[i], 
				objectName: currentCompanion.profile.myName
			);
			
			currentCompanion.GetComponent<HealthManager>().SetOnDeathAction(() =>
			{
				if (playerCompanions.Peek().GetComponent<Companion>().profile.myName == currentCompanion.profile.myName)
				{
					SelectNextCompanion();
				}

				playerCompanions.Remove(currentCompanion.gameObject);
			});

            currentCompanion.partyUI = GameTools.MyInstance.InstantiateObject(partyUIPf, partyMembersContainer.transform);
        }
    }

    /// <summary>
    /// Enables the troops.
    /// </summary>
    private void EnableTroops()
    {
        Formation enemyFormation = FormationManager.MyInstance.GetEnemyFormation();
        for (int i = 0; i < enemyTroops.Count; i++)
        {
            Troop currentTroop = enemyTroops[i].GetComponent<Troop>();

            currentTroop.GetComponent<HealthManager>().SetOnDeathAction(() =>
            {
                currentTroop.Die();
                enemyTroops.Remove(currentTroop.gameObject);
            });

            currentTroop.Setup(true, enemyFormation.spots[i], currentTroop.profile.myName);
            currentTroop.StartAttacking();
        }
    }

    /// <summary>
    /// Sets the player UI.
    /// </summary>
    private void SetPlayerPartyUI()
    {
        for (int i = 0; i < playerCompanions.Count; i++)
        {
            UpdatePartyUI(playerCompanions.GetIndex(i), i == 0);

            //Return habilities returned to the owner
            foreach (var hab in playerCompanions.GetIndex(i).GetComponent<Companion>().habilities)
            {
                SceneChanger.MyInstance.onSceneChanged += hab.ReturnToOwner;
            }
        }
    }

    /// <summary>
    /// Updates the party UI.
    /// </summary>
    /// <param name="comp">The comp.</param>
    /// <param name="selectorEnabled">Whether the selector is enabled.</param>
    private void UpdatePartyUI(GameObject comp, bool selectorEnabled)
    {
        Companion companion = comp.GetComponent<Companion>();

        HealthManager compHealth = companion.GetComponent<HealthManager>();
        OverdriveManager compOverdrive = companion.GetComponent<OverdriveManager>();
        companion.partyUI.GetComponent<PartyUI>().
        SetComponents(companion.name, companion.profile.battlePortrait, selectorEnabled, compHealth, compOverdrive);
    }

    /// <summary>
    /// Updates the habilities UI.
    /// </summary>
    /// <param name="companion">The companion.</param>
    private void UpdateHabilitiesUI(Companion companion)
    {
        habilitiesHolder.ClearHabilities();
        habilitiesHolder.SetHabilities(companion.habilities);
    }

    /// <summary>
    /// Updates the stats UI.
    /// </summary>
    /// <param name="comp">The comp.</param>
    private void UpdateStatsUI(GameObject comp)
    {
        Companion companion = comp.GetComponent<Companion>();

        AttackManager compAttack = companion.GetComponent<AttackManager>();
        DefenseManager compDef = companion.GetComponent<DefenseManager>();
        StaminaManager compSta = companion.GetComponent<StaminaManager>();
        StrengthManager compStr = companion.GetComponent<StrengthManager>();
        AgiltyManager compAgi = companion.GetComponent<AgiltyManager>();

        statsPanel.UpdateComponents(companion.profile.battlePortrait, compAttack.MyCurrentAttack, compDef.MyDefense, compSta.MyStamina, compStr.MyStrength, compAgi.MyAgility);
    }

    /// <summary>
    /// Instantiates the dmg popup.
    /// </summary>
    /// <param name="duration">The duration.</param>
    /// <param name="speed">The speed.</param>
    /// <param name="damage">The damage.</param>
    /// <param name="transform">The transform.</param>
    public void instantiateDmgPopup(float duration, float speed, int damage, Transform transform, Color32 color, int fontSize)
    {
        GameObject dmgPU = GameTools.MyInstance.InstantiateObject(damagePopupPf, Vector2.zero, transform);
        dmgPU.GetComponent<DamagePopup>().StartPopUp(duration, speed, damage, color, fontSize);
    }

    /// <summary>
    /// Gets the companion based on percentage.
    /// </summary>
    /// <returns></returns>
    public Companion GetCompanionBasedOnPercentage()
    {
        bool found = false;
        int index = 1;

        while (!found)
        {
            for (int i = 0; i < playerCompanions.Count && !found; i++)
            {
                if (Random.Range(0, 100) <= playerCompanions.GetIndex(i).GetComponent<Companion>().MySpot.MyHitPercent)
                {
                    found = true;
                    index = i;
                }
            }
        }

        return playerCompanions.GetIndex(index).GetComponent<Companion>();
    }
}
