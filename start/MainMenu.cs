/*
 * The "Main Menu" scene: the persistent managers root, then the menu with its panels.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using UnityEngine.Video;
using static Build;

static class MainMenu
{
    public static void Build()
    {
        BuildManagers();

        Transform canvas = Ui("Lienzo", null).transform;
        GameObject background = Ui("Fondo", canvas, typeof(Image), typeof(Animator), typeof(GlitchEffect));
        background.GetComponent<Image>().sprite = Asset<Sprite>("fondo del menu");
        ParticleSystem fireRight = Ui<ParticleSystem>("Fuego derecha", canvas), fireLeft = Ui<ParticleSystem>("Fuego izquierda", canvas);
        fireRight.Play();
        fireLeft.Play();

        Fadeable mainPanel = Ui<Fadeable>("Menu principal", canvas);
        GameObject logo = Ui("Logo", mainPanel.transform, typeof(Image), typeof(Animator), typeof(Moveable), typeof(GlitchEffect));
        logo.GetComponent<Image>().sprite = Asset<Sprite>("logo");
        Fadeable pressKey = Ui<Fadeable>("Pulsa una tecla", canvas, typeof(TMP_Text));
        pressKey.GetComponent<TMP_Text>().text = "Pulsa cualquier tecla";
        Fadeable mainButtons = Hidden(Ui<Fadeable>("Botones principales", mainPanel.transform));
        Fadeable secondaryButtons = Ui<Fadeable>("Botones secundarios", canvas);

        MenuManager menu = Thing("Menu", null, 0, 0, typeof(MenuManager)).GetComponent<MenuManager>();
        Button newGame = Button("Nueva partida", mainButtons.transform, menu.ShowSavesPanel, typeof(UIButton));
        Button loadGame = Button("Cargar partida", mainButtons.transform, menu.ShowLoadsPanel, typeof(UIButton), typeof(CanvasGroup));
        Button continueGame = Button("Continuar", mainButtons.transform, menu.ContinueGame, typeof(UIButton), typeof(CanvasGroup));
        Button settings = Button("Ajustes", mainButtons.transform, null, typeof(MenuButton));
        settings.onClick.AddListener(() => settings.GetComponent<MenuButton>().GoToScene("Settings"));
        Button quit = Button("Salir", mainButtons.transform, null, typeof(MenuButton));
        quit.onClick.AddListener(quit.GetComponent<MenuButton>().Quit);

        Fadeable savesPanel = Hidden(Ui<Fadeable>("Panel de partidas", canvas));
        ProfileButton[] profiles = Enumerable.Range(1, 3).Select(i => Slot<ProfileButton>("Partida " + i, i, savesPanel.transform)).ToArray();
        Button("Volver de partidas", savesPanel.transform, menu.ReturnToPreviousPanel, typeof(UIButton));
        Fadeable loadsPanel = Hidden(Ui<Fadeable>("Panel de cargas", canvas));
        for (int i = 1; i <= 3; i++) Slot<LoadProfileButton>("Cargar " + i, i, loadsPanel.transform);
        Button("Volver de cargas", loadsPanel.transform, menu.ReturnToPreviousPanel, typeof(UIButton));

        Fadeable difficultyPanel = Hidden(Ui<Fadeable>("Panel de dificultad", canvas, typeof(GlitchEffect)));
        Button[] difficulties =
        {
            Difficulty("Facil", difficultyPanel.transform, "Para disfrutar de la historia.", "150", "50", "150", "120", false),
            Difficulty("Normal", difficultyPanel.transform, "La aventura tal y como fue pensada.", "100", "100", "100", "100", false),
            Difficulty("Dificil", difficultyPanel.transform, "Cada combate es un reto.", "80", "150", "80", "80", false),
            Difficulty("Pesadilla", difficultyPanel.transform, "Solo para los mas valientes.", "50", "200", "50", "50", true),
        };
        DifficultyTooltip tooltip = Ui<DifficultyTooltip>("Info de dificultad", difficultyPanel.transform, typeof(Fadeable));
        Hidden(tooltip.GetComponent<Fadeable>());
        tooltip.description = Label("Descripcion", tooltip.transform);
        tooltip.gold = Label("Oro", tooltip.transform);
        tooltip.dmgTaken = Label("Daño recibido", tooltip.transform);
        tooltip.dmgDealt = Label("Daño causado", tooltip.transform);
        tooltip.items = Label("Objetos raros", tooltip.transform);
        tooltip.locked = Label("Bloqueo", tooltip.transform);

        ConfirmProfilePanel confirm = Ui<ConfirmProfilePanel>("Confirmacion", canvas, typeof(Fadeable));
        Hidden(confirm.GetComponent<Fadeable>());
        Set(confirm, "title", Label("Pregunta", confirm.transform), "yesButton", Button("Si", confirm.transform, null, typeof(UIButton)),
            "noButton", Button("No", confirm.transform, null, typeof(UIButton)));

        GameObject cover = Ui("Cubierta", canvas, typeof(Image));
        cover.SetActive(false);
        Camera("Camara del menu");

        Set(menu, "pressKeyText", pressKey, "mainButtons", mainButtons, "secundaryButtons", secondaryButtons, "mainMenuPanel", mainPanel,
            "difficultyPanel", difficultyPanel, "savesPanel", savesPanel, "loadsPanel", loadsPanel,
            "continueButton", continueGame.GetComponent<CanvasGroup>(), "loadGameButton", loadGame.GetComponent<CanvasGroup>(),
            "logo", logo, "targetLogoPos", new Vector3(0, 300, 0), "musicName", "menu",
            "bgAnimator", background.GetComponent<Animator>(), "firePSRight", fireRight, "firePSLeft", fireLeft,
            "difficultyButtons", difficulties, "glitchables", new[] { difficultyPanel.GetComponent<GlitchEffect>(), background.GetComponent<GlitchEffect>() },
            "profiles", profiles, "intensity", 0.1f, "screenCover", cover);
        menu.difficultyToolip = tooltip.gameObject;
    }

    /// <summary>The root that lives through every scene: GameManager, saves, sound, video, scene changes, tools, pop-ups, lighting.</summary>
    static void BuildManagers()
    {
        GameObject managers = Thing("Gestores", null, 0, 0, typeof(MenuDontDestroyOnLoad));
        Set(managers.AddComponent<GameManager>(), "menuStarted", false);
        Set(managers.AddComponent<SaveManager>(), "ids", new[] { "profile1", "profile2", "profile3" });
        string[] sounds = { "menu", "tick", "glitch", "gun", "sniper" };
        Set(managers.AddComponent<SFXManager>(), "musicAudioSource", Source("Fuente de musica", managers), "effectsAudioSource", Source("Fuente de efectos", managers),
            "voiceAudioSource", Source("Fuente de voz", managers), "audios", sounds.Select(Asset<AudioClip>).ToArray(), "names", sounds);
        managers.AddComponent<VideoPlayer>();
        Set(managers.AddComponent<VideoManager>(), "videos", new[] { Asset<VideoClip>("video de transicion") });
        Set(managers.AddComponent<SceneChanger>(), "transitions", new[] { Transition("Transicion", managers, 1), Transition("Transicion rapida", managers, 0.5f) });
        managers.AddComponent<GameTools>();
        managers.AddComponent<PopUpSystem>();
        PostProcessVolume volume = Thing("Volumen de postprocesado", managers.transform, 0, 0, typeof(PostProcessVolume)).GetComponent<PostProcessVolume>();
        volume.profile = new PostProcessProfile { settings = { Asset<PostProcessEffectSettings>("Bloom") } };
        Set(managers.AddComponent<LightningManager>(), "postProcessObj", volume.gameObject);
    }

    static AudioSource Source(string name, GameObject parent) => Thing(name, parent.transform, 0, 0, typeof(AudioSource)).GetComponent<AudioSource>();

    /// <summary>A transition: turning "Started" true sends OnFadeStart at once and OnFadeComplete when the fade is over.</summary>
    static Animator Transition(string name, GameObject parent, float seconds)
    {
        Animator animator = Thing(name, parent.transform, 0, 0, typeof(Animator), typeof(SceneTransition)).GetComponent<Animator>();
        animator.runtimeAnimatorController = Asset<RuntimeAnimatorController>(name).OnBoolTrue("Started", "OnFadeStart", 0).OnBoolTrue("Started", "OnFadeComplete", seconds);
        return animator;
    }

    /// <summary>A profile slot: the empty-slot content, and the saved content with title, date, difficulty (and a delete button for a new-game slot).</summary>
    static T Slot<T>(string name, int id, Transform panel) where T : Component
    {
        T slot = Ui<T>(name, panel, typeof(Button), typeof(CanvasGroup));
        CanvasGroup empty = Ui<CanvasGroup>("Vacio", slot.transform), saved = Ui<CanvasGroup>("Guardada", slot.transform);
        UiText("Espacio libre", empty.transform, "Espacio libre");
        Set(slot, "ID", id.ToString(), "newContent", empty, "existentContent", saved, "title", UiText("Titulo", saved.transform),
            "date", UiText("Fecha", saved.transform), "difficulty", UiText("Dificultad", saved.transform));
        if (slot is ProfileButton profile) Button("Borrar " + id, saved.transform, profile.ConfirmToDelete, typeof(UIButton));
        return slot;
    }

    static Button Difficulty(string name, Transform panel, string description, string gold, string dmgTaken, string dmgDealt, string items, bool locked)
    {
        Button button = Ui<Button>(name, panel, typeof(DifficultyButton));
        Set(button.GetComponent<DifficultyButton>(), "description", description, "gold", gold, "dmgTaken", dmgTaken, "dmgDealt", dmgDealt, "itemsRate", items, "isLocked", locked);
        button.interactable = !locked;
        return button;
    }
}
