/*
 * The prefabs that the World and Battle scenes hand to the scripts: two companions, two troops with
 * their health and attack bars, the party UI, the damage pop-up, the empty hability and the attack
 * slot. Built once per start; they belong to no scene.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

static class Prefabs
{
    public static readonly CharacterProfile Alex = Profile("Alex"), Maria = Profile("Maria"), Leo = Profile("Leo"),
        Bandit = Profile("Bandido"), Wolf = Profile("Lobo"), Raven = Profile("Cuervo");

    static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

    public static GameObject Companion1 => Made("Maria", () => Companion(Maria, "Disparo", "Francotirador"));
    public static GameObject Companion2 => Made("Leo", () => Companion(Leo, "Rafaga", "Tiro certero"));
    public static GameObject Troop1 => Made("Lobo", () => Troop(Wolf, 30));
    public static GameObject Troop2 => Made("Cuervo", () => Troop(Raven, 25));

    public static GameObject PartyUI => Made("Miembro del grupo", () =>
    {
        GameObject member = Ui("Miembro del grupo", null, typeof(PartyUI));
        PartyUI party = member.GetComponent<PartyUI>();
        party.icon = Ui<Image>("Icono", member.transform);
        party.background = Ui<Image>("Fondo", member.transform);
        party.HPSlider = Ui<Slider>("Vida", member.transform);
        party.HPText = Label("PV", member.transform);
        party.ODSlider = Ui<Slider>("Overdrive", member.transform);
        party.ODText = Label("OD", member.transform);
        Set(party, "partySelector", Ui("Selector", member.transform));
        return member;
    });

    public static GameObject DamagePopup => Made("Daño", () =>
    {
        GameObject popup = Thing("Daño", null, 0, 0, typeof(TMP_Text), typeof(DamagePopup));
        Set(popup.GetComponent<DamagePopup>(), "damageText", popup.GetComponent<TMP_Text>());
        return popup;
    });

    public static GameObject EmptyHability => Made("Hueco", () => Ui("Hueco", null, typeof(Image)));

    public static GameObject AttackSlot => Made("Tecla", () => Ui("Tecla", null, typeof(AttackSlot)));

    /// <summary>Forgets the prefabs of an earlier start, which Engine.Reset destroyed.</summary>
    public static void Reset() => made.Clear();

    static GameObject Made(string name, Func<GameObject> make)
    {
        if (!made.TryGetValue(name, out GameObject prefab) || prefab == null) made[name] = prefab = Engine.Prefab(make());
        return prefab;
    }

    static CharacterProfile Profile(string name)
    {
        return new CharacterProfile { name = name, myName = name, portrait = Asset<Sprite>("retrato de " + name), battlePortrait = Asset<Sprite>("icono de " + name) };
    }

    static GameObject Companion(CharacterProfile profile, string normal, string special)
    {
        GameObject companion = Thing(profile.myName, null, 0, 0, typeof(Companion));
        Stats(companion, 20, 20, 20, 20, 15);
        Set(companion.AddComponent<OverdriveManager>(), "maxOverdrive", 100, "overdriveRecoveryRate", 5f);
        GameObject halo = Thing("Halo", companion.transform, 0, 0, typeof(ParticleSystem));
        UIHability normalHability = Hability<NormalAimAttack>(normal, companion.transform, 3, 1, 10);
        UIHability specialHability = Hability<SpecialAimAttack>(special, companion.transform, 5, 5, 60);
        Set(specialHability.GetComponent<SpecialAimAttack>(), "attackSprite", Asset<Sprite>("disparo especial"),
            "attackAnimationController", Asset<RuntimeAnimatorController>("ataque especial"));
        Set(companion.GetComponent<Companion>(), "profile", profile, "halo", halo, "haloPS", halo.GetComponent<ParticleSystem>(),
            "habilities", new List<UIHability> { normalHability, specialHability });
        companion.GetComponent<SpriteRenderer>().sprite = Asset<Sprite>(profile.myName);
        return companion;
    }

    static UIHability Hability<TAttack>(string name, Transform companion, float cooldown, float multiplier, int cost) where TAttack : Attack
    {
        UIHability hability = Ui<UIHability>(name, companion, typeof(Button), typeof(Image), typeof(TAttack));
        HabilityCover cover = Ui<HabilityCover>("Cover", hability.transform);
        cover.GetComponent<CanvasGroup>().alpha = 0;
        cover.GetComponent<CanvasGroup>().blocksRaycasts = false;
        Label("Timer text", cover.transform);
        var info = new HabilityInfo { name = name, MyName = name, MyDescription = name };
        Set(hability, "info", info, "attack", hability.GetComponent<TAttack>(), "cooldown", cooldown, "attackMultiplier", multiplier, "overdriveCost", cost);
        return hability;
    }

    static GameObject Troop(CharacterProfile profile, int attack)
    {
        GameObject troop = Thing(profile.myName, null, 0, 0, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Troop));
        Stats(troop, attack, 10, 0, 0, 10);
        troop.GetComponent<SpriteRenderer>().sprite = Asset<Sprite>(profile.myName);
        Set(troop.GetComponent<Troop>(), "profile", profile, "healthBarPf", Bar<HealthBar>("Barra de vida", new Color(0.2f, 0.8f, 0.2f)),
            "HealthBarOffset", new Vector2(0, 0.8f), "attackBarPf", Bar<AttackBar>("Barra de ataque", new Color(1, 0.6f, 0)), "attackBarOffset", new Vector2(0, 1.1f));
        return troop;
    }

    static void Stats(GameObject battler, int attack, int strength, int defense, int stamina, int agility)
    {
        Set(battler.AddComponent<AttackManager>(), "startBaseAttack", attack);
        Set(battler.AddComponent<StrengthManager>(), "startStrength", strength);
        Set(battler.AddComponent<DefenseManager>(), "startDefense", defense);
        Set(battler.AddComponent<HealthManager>(), "startBaseHealth", 100);
        Set(battler.AddComponent<StaminaManager>(), "startStamina", stamina);
        Set(battler.AddComponent<AgiltyManager>(), "startAgility", agility);
    }

    static GameObject Bar<T>(string name, Color color) where T : Bar
    {
        return Made(name, () =>
        {
            GameObject bar = Thing(name, null, 0, 0, typeof(T));
            Set(bar.GetComponent<T>(), "minHealthPercentageToFlash", 30, "colorChangedDuration", 10);
            Thing("BarSprite", Thing("Bar", bar.transform).transform, 0, 0, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().color = color;
            return bar;
        });
    }
}
