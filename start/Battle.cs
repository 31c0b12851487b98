/*
 * The "Battle" scene: formations with a front and a back spot, the battle UI, the aim and
 * key-sequence attacks, the pop-ups and BattleManager.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

static class Battle
{
    /// <summary>The arena stands well apart from the World, whose persistent objects stay where they were.</summary>
    const float Arena = -100;

    public static void Build()
    {
        Camera("Camara de batalla", 0, Arena).gameObject.AddComponent<CameraShake>();
        FormationManager formations = Thing("Formaciones", null, 0, 0, typeof(FormationManager)).GetComponent<FormationManager>();
        Set(formations, "player", new[] { Formation("Formacion aliada", -2, -4) }, "enemy", new[] { Formation("Formacion enemiga", 2, 4) });

        Transform canvas = Ui("Interfaz de batalla", null).transform;
        StatsPanel stats = Ui<StatsPanel>("Estadisticas", canvas);
        Set(stats, "icon", Ui<Image>("Icono", stats.transform), "attackText", Label("Ataque", stats.transform), "defenseText", Label("Defensa", stats.transform),
            "staminaText", Label("Fortaleza", stats.transform), "strengthText", Label("Fuerza", stats.transform), "agilityText", Label("Agilidad", stats.transform));
        GameObject party = Ui("Panel del grupo", canvas);
        BattleTimer timer = Ui<BattleTimer>("Tiempo", canvas, typeof(TMP_Text));
        Set(timer, "timeText", timer.GetComponent<TMP_Text>());
        HabilitiesHolder habilities = Ui<HabilitiesHolder>("Habilidades", canvas);
        Set(habilities, "emptHability", Prefabs.EmptyHability);
        for (int i = 0; i < 8; i++) habilities.habilities.Add(Ui("Hueco", habilities.transform, typeof(Image)));

        AimAttackSystem aim = Ui<AimAttackSystem>("Apuntado", canvas);
        Image sight = Ui<Image>("Mira", aim.transform);
        sight.gameObject.SetActive(false);
        Set(aim, "lookSniper", sight);

        EventPopup end = Ui<EventPopup>("EndBattlePopUp", canvas);
        Hidden(end.GetComponent<Fadeable>());
        Set(end, "MyName", "EndBattlePopUp", "TMPText", Label("Mensaje", end.transform));
        AttackPopup special = Ui<AttackPopup>("SpecialAttackPopup", canvas, typeof(Animator), typeof(Moveable));
        Hidden(special.GetComponent<Fadeable>());
        special.transform.localPosition = new Vector3(-1000, 0, 0);
        Set(special, "MyName", "SpecialAttackPopup", "endPos", Vector3.zero);

        AttackSystem keys = Ui<AttackSystem>("Ataque por teclas", canvas);
        Fadeable keysPanel = Hidden(Ui<Fadeable>("Panel de teclas", keys.transform));
        keys.keyboardSprites = new[] { "abajo", "arriba", "izquierda", "derecha" }.Select(Asset<Sprite>).ToArray();
        Set(keys, "attackSlotPf", Prefabs.AttackSlot, "panel", keysPanel, "countdownSlider", Ui<Slider>("Cuenta atras", keysPanel.transform),
            "slotsObj", Ui("Teclas", keysPanel.transform), "n_slots", 4, "points", Label("Puntuacion", keys.transform));

        BattleManager battle = Thing("Batalla", null, 0, 0, typeof(BattleManager)).GetComponent<BattleManager>();
        Set(battle, "statsPanel", stats, "partyMembersContainer", party, "partyUIPf", Prefabs.PartyUI, "battleTimer", timer,
            "damagePopupPf", Prefabs.DamagePopup, "habilitiesHolder", habilities);
    }

    static Formation Formation(string name, float frontX, float backX)
    {
        Formation formation = Thing(name, null, 0, 0, typeof(Formation)).GetComponent<Formation>();
        formation.spots = new[] { Spot("Delante", formation, frontX, FormationPos.front), Spot("Detras", formation, backX, FormationPos.back) };
        return formation;
    }

    static Spot Spot(string name, Formation formation, float x, FormationPos pos)
    {
        return Set(Thing(name, formation.transform, x, Arena, typeof(Spot)).GetComponent<Spot>(), "pos", pos);
    }
}
