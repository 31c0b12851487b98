/*
 * The "World" scene. The roots that persist (camera, dialogue UI, description UI, the enemy) are
 * made before the player, so that on a later load their copies see the player already created and
 * destroy themselves.
 */
using System.Collections.Generic;
using Pathfinding;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

static class World
{
    /// <summary>
    /// Order matters here beyond the persistent roots: the camera's follow target and the enemy's
    /// target are set only after the player exists, and the save button needs the loader built
    /// before it.
    /// </summary>
    public static void Build()
    {
        Camera camera = Camera("Camara del mundo");
        camera.gameObject.AddComponent<DontDestroyOnLoad>();
        camera.gameObject.AddComponent<WorldCamera>();
        CameraFollow follow = camera.gameObject.AddComponent<CameraFollow>();

        // The dialogue and description interfaces are separate roots carrying DontDestroyOnLoad,
        // unlike the world canvas built at the end, which gets none and so belongs to this scene
        // alone.
        DialogueManager dialogue = Ui<DialogueManager>("Interfaz de dialogo", null, typeof(DontDestroyOnLoad));
        dialogue.dialogBox = Ui("Caja de dialogo", dialogue.transform);
        dialogue.dialogueName = Label("Nombre", dialogue.dialogBox.transform);
        dialogue.dialoguePortrait = Ui<Image>("Retrato", dialogue.dialogBox.transform);
        dialogue.dialogueText = Label("Texto", dialogue.dialogBox.transform);
        // Two assets are loaded under the same name: a TextMesh Pro font for the dialogue labels
        // here, and a legacy Font for the description texts below.
        dialogue.defaultFont = Asset<TMP_FontAsset>("fuente");
        // The box is hidden only after its name, portrait and text are added beneath it, so the
        // dialogue starts closed with its parts already in place.
        dialogue.dialogBox.SetActive(false);

        DescriptionSystem description = Ui<DescriptionSystem>("Interfaz de descripcion", null, typeof(DontDestroyOnLoad));
        description.descriptionBox = Ui("Caja de descripcion", description.transform);
        description.objectName = UiText("Nombre del objeto", description.descriptionBox.transform);
        description.objectDescription = UiText("Descripcion del objeto", description.descriptionBox.transform);
        description.defaultFont = Asset<Font>("fuente");
        description.descriptionBox.SetActive(false);

        GameObject enemy = Thing("Bandido", null, 6, 0.67f, typeof(DontDestroyOnLoad), typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D),
            typeof(Animator), typeof(Seeker), typeof(EnemyAI), typeof(CollisionWithPlayer), typeof(Enemy));
        enemy.GetComponent<SpriteRenderer>().sprite = Asset<Sprite>("bandido");
        // A 5 by 5 collider parented to the bandit; as a trigger it reports the player entering
        // without blocking movement.
        BoxCollider2D chaseArea = Thing("Zona de persecucion", enemy.transform, 0, 0, typeof(BoxCollider2D), typeof(ChasePlayer)).GetComponent<BoxCollider2D>();
        chaseArea.isTrigger = true;
        chaseArea.size = new Vector2(5, 5);

        GameObject player = Thing("Jugador", null, -1.55f, 0.67f, typeof(PlayerController), typeof(Player), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(SpriteRenderer));
        player.tag = "Player";
        player.GetComponent<SpriteRenderer>().sprite = Asset<Sprite>("alex");
        // Members are named by strings, so the compiler does not check them against
        // PlayerController; a misspelt or renamed member is not caught at build time.
        Set(player.GetComponent<PlayerController>(), "Speed", 150f, "shiftSpeedMultiplier", 1.5f, "inmunityTime", 3f);
        // The companions' container is a fresh child of the player, just as the bandit gets its
        // own child for its troops below.
        Set(player.GetComponent<Player>(), "MyProfile", Prefabs.Alex, "container", Thing("Compañeros", player.transform),
            "charactersPf", new List<GameObject> { Prefabs.Companion1, Prefabs.Companion2 });
        Set(follow, "followTarget", player.transform);
        Set(enemy.GetComponent<EnemyAI>(), "speed", 100f, "target", player.transform);
        Set(enemy.GetComponent<Enemy>(), "MyProfile", Prefabs.Bandit, "container", Thing("Tropas", enemy.transform),
            "charactersPf", new List<GameObject> { Prefabs.Troop1, Prefabs.Troop2 },
            "defeatedDialogue", Dialogue("Derrota del bandido", (Prefabs.Bandit, "Esta bien, me rindo. El camino es tuyo.")));

        // Kept in a local so the save button at the end can call its Save.
        LoadScript load = Thing("Cargador", null, 0, 0, typeof(LoadScript)).GetComponent<LoadScript>();
        Thing("Escena del mundo", null, 0, 0, typeof(WorldSceneLoaded));
        // Placed on the player's start point and set to play on start; unlike the path event, it
        // has no collider.
        Set(Thing("Evento inicial", null, -1.55f, 0.67f, typeof(EventZone)).GetComponent<EventZone>(), "ID", 1, "playOnStart", true,
            "db", Dialogue("Llegada", (Prefabs.Alex, "Por fin he llegado al valle."), (Prefabs.Maria, "¡Alex! Cuidado, hay bandidos en el camino.")));
        // A 2 by 1 box below the start point, with ID 2 after the opening event's 1.
        GameObject pathEvent = Thing("Evento del camino", null, -1.55f, -2.5f, typeof(BoxCollider2D), typeof(EventZone));
        pathEvent.GetComponent<BoxCollider2D>().size = new Vector2(2, 1);
        Set(pathEvent.GetComponent<EventZone>(), "ID", 2, "db", Dialogue("Huellas", (Prefabs.Alex, "Aqui hay huellas recientes, ¿seran de los bandidos?")));

        BoxCollider2D sign = Thing("Cartel", null, -1.55f, 2.5f, typeof(BoxCollider2D), typeof(DescriptionZone)).GetComponent<BoxCollider2D>();
        sign.isTrigger = true;
        sign.size = new Vector2(1.5f, 1.5f);
        // Both name and MyName are set, and objectInfo holds two lines in the order given.
        sign.GetComponent<DescriptionZone>().obj = new WorldObject
        {
            name = "Cartel", MyName = "Cartel",
            objectInfo = new[] { new WorldObject.Info { myText = "Bienvenido al valle." }, new WorldObject.Info { myText = "Al este, el camino del bosque." } }
        };
        Thing("Luz del jugador", null, 0, 0, typeof(FollowPlayer));

        Transform canvas = Ui("Interfaz del mundo", null).transform;
        BattlePopup popup = Ui<BattlePopup>("StartBattlePopUp", canvas);
        // The battle popup starts hidden through its Fadeable.
        Hidden(popup.GetComponent<Fadeable>());
        Set(popup, "MyName", "StartBattlePopUp", "playerText", Label("Nombre del jugador", popup.transform), "enemyText", Label("Nombre del enemigo", popup.transform));
        Button("Guardar", canvas, load.Save, typeof(UIButton));
    }

    /// <summary>
    /// Builds one Info per (character, text) pair in the given order; for the arrival dialogue that
    /// is two entries, Alex at index 0 and Maria at 1, and no pairs give an empty array.
    /// </summary>
    static DialogueBase Dialogue(string name, params (CharacterProfile character, string text)[] lines)
    {
        var dialogue = new DialogueBase { name = name, dialogueInfo = new DialogueBase.Info[lines.Length] };
        for (int i = 0; i < lines.Length; i++) dialogue.dialogueInfo[i] = new DialogueBase.Info { character = lines[i].character, myText = lines[i].text };
        return dialogue;
    }
}
