// Stand-in for the Unity editor's scenes and prefabs: lays them out in code, with only the objects
// that the scripts look up, are handed in the Inspector, or need to run. Art and sounds are blank
// placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lays out every scene and prefab in code and registers them with the engine by name. Register
/// builds the prefabs at once through the engine. Each scene's builder is stored so it runs when
/// that level loads, with studystart registered first. Make records every object it creates in one
/// list, which Named and Roots search so that the host can reach objects by name even while they
/// are inactive. Each scene builder creates the scripts' objects, fills the fields those scripts
/// read, and wires controllers, UI managers and button clicks to each other.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Objects made by Make since the last Register, in creation order. Entries are null-checked
    /// before use.
    /// </summary>
    static readonly List<GameObject> built = new List<GameObject>();

    /// <summary>An active object by name, else one the scenes built, active or not.</summary>
    public static GameObject Named(string name)
    {
        // GameObject.Find is tried first. An inactive object is reached only through the fallback,
        // which returns the first built object with that name.
        return GameObject.Find(name) ?? built.Find(go => go != null && go.name == name);
    }

    /// <summary>The root objects built so far that still stand, in build order.</summary>
    public static IEnumerable<GameObject> Roots
    {
        // Only parentless objects are yielded, so a caller walking their children visits each tree
        // once.
        get { return built.Where(go => go != null && go.transform.parent == null); }
    }

    /// <summary>Registers the prefabs and the four scenes in build order.</summary>
    public static void Register()
    {
        // Each prefab is a UI root whose named children are built first, as arguments, and then
        // moved under it by Prefab.
        EngineHost.RegisterPrefab("Prefabs/UI/Question", () => Prefab("Question", new[] { Ui("Label", null, typeof(Text)), Ui("Toggles", null, typeof(ToggleGroup)) }));
        EngineHost.RegisterPrefab("Prefabs/UI/ToggleButton", () => Prefab("ToggleButton", new[] { Ui("Answer", null, typeof(Text)), Ui("Option", null, typeof(Text)) }, typeof(Toggle)));
        EngineHost.RegisterPrefab("Prefabs/UI/TextQuestion", () => Prefab("TextQuestion", new[] { Ui("Label", null, typeof(Text)), Ui("Input", null, typeof(InputField)) }));
        EngineHost.RegisterPrefab("Prefabs/UI/QuestionPanel", () => Prefab("QuestionPanel", new[] { Ui("Label", null, typeof(Text)) }));
        foreach (string name in new[] { "Bambus", "CheckmarkGreen", "CheckmarkRed" })
        {
            // With no components given, Ui makes an object that carries only a RectTransform.
            EngineHost.RegisterPrefab("Prefabs/UI/" + name, () => Ui(name));
        }
        // The prefab builders have already run inside RegisterPrefab above, so clearing the list
        // here drops their objects. After this, only objects from loaded scenes are searchable.
        built.Clear();
        EngineHost.RegisterScene("studystart", BuildStudyStart);
        // The introduction scene holds a single object.
        EngineHost.RegisterScene("introduction", () => Make("IntroductionScript", null, typeof(IntroductionScript)));
        EngineHost.RegisterScene("world", BuildWorld);
        EngineHost.RegisterScene("credits", BuildCredits);
    }

    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        // Every object goes into the list, parented or not, so Named can find children too.
        built.Add(go);
        return go;
    }

    static GameObject Ui(string name, GameObject parent = null, params Type[] components)
    {
        // RectTransform is placed ahead of any other component types passed in.
        return Make(name, parent, components.Prepend(typeof(RectTransform)).ToArray());
    }

    static GameObject Prefab(string name, GameObject[] children, params Type[] components)
    {
        GameObject root = Ui(name, null, components);
        foreach (GameObject child in children)
        {
            // The children exist before the root, because the array argument is evaluated first,
            // so they are reparented here rather than made under it.
            child.transform.SetParent(root.transform);
        }
        return root;
    }

    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static GameObject Tagged(GameObject go, string tag)
    {
        go.tag = tag;
        return go;
    }

    /// <summary>Puts go on the floor at (x, 0, z) with a trigger sphere of the given radius.</summary>
    static GameObject Trigger(GameObject go, float x, float z, float radius)
    {
        // y is always 0, so x and z alone place each trigger on the ground plane.
        go.transform.position = new Vector3(x, 0, z);
        Collider collider = go.AddComponent<Collider>();
        collider.isTrigger = true;
        // The collider is made a trigger with the given radius.
        collider.radius = radius;
        return go;
    }

    static void BuildStudyStart()
    {
        StudyStart studyStart = Make("StudyStart", null, typeof(StudyStart)).GetComponent<StudyStart>();
        // The canvas is a child of StudyStart, and the other UI objects sit under the canvas.
        // TextManual starts inactive.
        studyStart.canvas = Ui("StudyCanvas", studyStart.gameObject, typeof(Canvas));
        studyStart.text1 = Ui("Text1", studyStart.canvas, typeof(Text));
        studyStart.text2 = Ui("Text2", studyStart.canvas, typeof(Text));
        studyStart.inputcode = Ui("InputCode", studyStart.canvas, typeof(InputField));
        studyStart.textmanual = Inactive(Ui("TextManual", studyStart.canvas, typeof(Text)));
        studyStart.imageLearn = Ui("ImageLearn", studyStart.canvas, typeof(Image));
        studyStart.imageFight = Ui("ImageFight", studyStart.canvas, typeof(Image));
        studyStart.button = Ui("NextButton", studyStart.canvas, typeof(Button));
        // Both listeners run on one click, SubmitCode before Next, in the order they were added.
        studyStart.button.GetComponent<Button>().onClick.AddListener(studyStart.SubmitCode);
        studyStart.button.GetComponent<Button>().onClick.AddListener(studyStart.Next);

        // QuestionaryController is a root object of studystart. The world builder looks it up by
        // name further down.
        Make("QuestionaryController", null, typeof(QuestionaryController));
        QuestionaryPanel panel = Make("QuestionaryManager", null, typeof(QuestionaryPanel)).GetComponent<QuestionaryPanel>();
        panel.questionaryCanvas = Ui("QuestionaryCanvas", panel.gameObject, typeof(Canvas));
        Ui("Heading", panel.questionaryCanvas, typeof(Text));
        Ui("QuestionsContainer", panel.questionaryCanvas);
        Ui("Scrollbar", panel.questionaryCanvas, typeof(Scrollbar));
        // The questionary button calls the panel's Submit.
        Ui("Button", panel.questionaryCanvas, typeof(Button)).GetComponent<Button>().onClick.AddListener(panel.Submit);
    }

    static void BuildWorld()
    {
        SoundController sounds = Make("SoundController", null, typeof(SoundController)).GetComponent<SoundController>();
        // One blank clip is made per Sound name, in enum order, so index i belongs to the i-th
        // Sound. Each clip has 44100 samples on one channel at 44100 Hz, which is one second long.
        sounds.GameSounds = Array.ConvertAll(Enum.GetNames(typeof(SoundController.Sound)), name => AudioClip.Create(name, 44100, 1, 44100, false));
        // The Terrain object's layer is looked up by name.
        Make("Terrain", null, typeof(Collider)).layer = LayerMask.NameToLayer("Terrain");
        // The player carries physics, collider, animator, movement and controller components, and
        // is tagged Player.
        GameObject player = Tagged(Make("Player", null, typeof(Rigidbody), typeof(Collider), typeof(Animator), typeof(PlayerMovement), typeof(PlayerController)), "Player");
        PlayerController playerController = player.GetComponent<PlayerController>();
        // The camera is tagged MainCamera and given the player object.
        Tagged(Make("Main Camera", null, typeof(Camera), typeof(CameraController)), "MainCamera").GetComponent<CameraController>().player = player;
        Make("AmbientSounds", null, typeof(AmbientSounds));
        GameObject walls = Make("WallManager", null, typeof(WallManager));
        // The four walls are bare children of WallManager.
        foreach (string wall in new[] { "WallLeft", "WallUp", "WallRight", "WallLast" })
        {
            Make(wall, walls);
        }

        // The Introduction object is tagged and holds references to its camera, panel, intro
        // object, canvas and the player. The canvas starts inactive.
        Introduction introduction = Tagged(Make("Introduction", null, typeof(Animator), typeof(Introduction)), "Introduction").GetComponent<Introduction>();
        introduction.IntroCam = Make("IntroCam", introduction.gameObject, typeof(Camera));
        introduction.panel = Ui("IntroPanel", introduction.gameObject, typeof(Image));
        introduction.Intro = Make("Intro", introduction.gameObject);
        introduction.introCanvas = Inactive(Ui("IntroCanvas", introduction.gameObject, typeof(Canvas)));
        introduction.player = player;

        // Sensei sits at (0, 0, 6) with a trigger of radius 1.
        Trigger(Make("Sensei", null, typeof(Sensei)), 0, 6, 1);
        // One container carries both Draw and UIDraw. The learn and fight controllers are both
        // pointed at it further down.
        GameObject drawContainer = Make("DrawSkriptContainer", null, typeof(Draw), typeof(UIDraw));
        drawContainer.GetComponent<UIDraw>().DrawUI = Ui("CrossHair", drawContainer, typeof(Image));
        for (int i = 1; i <= 4; i++)
        {
            // This makes Line1 to Line4 as root objects, each with a LineRenderer.
            Make("Line" + i, null, typeof(LineRenderer));
        }

        LearnUIManager learnUI = Make("LearnUIManager", null, typeof(LearnUIManager)).GetComponent<LearnUIManager>();
        learnUI.learnCanvas = Ui("LearnCanvas", learnUI.gameObject, typeof(Canvas));
        learnUI.introPanel = Ui("LearnIntroPanel", learnUI.learnCanvas);
        learnUI.IntroText = Ui("LearnIntroText", learnUI.introPanel, typeof(Text));
        learnUI.panelA = Ui("PanelA", learnUI.learnCanvas);
        learnUI.checkmarkCanvas = Ui("CheckmarkCanvas", learnUI.gameObject, typeof(Canvas));
        learnUI.checkPanel = Ui("CheckPanel", learnUI.checkmarkCanvas);
        // Resources.Load returns the prefab registered under that path, so these fields hold the
        // prefab objects themselves.
        learnUI.checkMarkGreenPrefab = (GameObject)Resources.Load("Prefabs/UI/CheckmarkGreen");
        learnUI.checkmarkRedPrefab = (GameObject)Resources.Load("Prefabs/UI/CheckmarkRed");

        // LearnController and LearnUIManager are given references to each other. The controller
        // also gets the player's controller.
        LearnController learn = Tagged(Make("LearnController", null, typeof(Animator), typeof(LearnController)), "LearnController").GetComponent<LearnController>();
        learnUI.learnController = learn;
        learn.learnUIManager = learnUI;
        learn.playerController = playerController;
        learn.drawCanvas = Ui("LearnDrawCanvas", learn.gameObject, typeof(Canvas));
        // The OK button is tagged and wired to the UI manager while its canvas is still active.
        // The canvas is then switched off, and the draw camera also starts inactive.
        Tagged(Ui("LearnOKButton", learn.drawCanvas, typeof(Button)), "LearnOKButton").GetComponent<Button>().onClick.AddListener(learnUI.OKButton);
        Inactive(learn.drawCanvas);
        learn.drawCamera = Inactive(Make("LearnDrawCamera", learn.gameObject, typeof(Camera)));
        learn.drawScript = drawContainer;

        UIFightManager fightUI = Make("UIFightManager", null, typeof(UIFightManager)).GetComponent<UIFightManager>();
        fightUI.fightCanvas = Ui("FightCanvas", fightUI.gameObject, typeof(Canvas));
        fightUI.fightDrawCamera = Inactive(Make("FightDrawCamera", fightUI.gameObject, typeof(Camera)));
        fightUI.timeSlider = Ui("TimeSlider", fightUI.fightCanvas, typeof(Slider));
        fightUI.timeSliderText = Ui("TimeSliderText", fightUI.fightCanvas, typeof(Text));
        fightUI.playerImage = Ui("PlayerImage", fightUI.fightCanvas, typeof(Image));
        fightUI.enemyImage = Ui("EnemyImage", fightUI.fightCanvas, typeof(Image));
        fightUI.playerHealthPanel = Ui("PlayerHealthPanel", fightUI.fightCanvas);
        fightUI.enemyHealthPanel = Ui("EnemyHealthPanel", fightUI.fightCanvas);
        fightUI.bambusPrefab = (GameObject)Resources.Load("Prefabs/UI/Bambus");
        fightUI.buttonPanel = Ui("ButtonPanel", fightUI.fightCanvas);
        fightUI.showHiragna = Ui("HiraganaText", fightUI.fightCanvas, typeof(Text));
        // DrawFight starts inactive and is given to both the fight UI and the fight controller.
        fightUI.DrawFight = Inactive(Ui("DrawFight", fightUI.gameObject, typeof(Canvas)));

        FightController fight = Tagged(Make("FightController", null, typeof(Animator), typeof(FightController)), "FightController").GetComponent<FightController>();
        fightUI.fightController = fight;
        fight.DrawFight = fightUI.DrawFight;
        fight.DrawScript = drawContainer;
        // This finds the studystart QuestionaryController only if that object is still present
        // when world is built. Otherwise the field is set to null.
        GameObject questionaries = GameObject.Find("QuestionaryController");
        fight.questionaryController = questionaries == null ? null : questionaries.GetComponent<QuestionaryController>();
        fight.animationFailFightText = Ui("FailFeedbackText", fight.gameObject, typeof(Text));

        EnemyController.EnemyType[] enemies = { EnemyController.EnemyType.FIRSTENEMY, EnemyController.EnemyType.SECONDENEMY, EnemyController.EnemyType.THIRDENEMY };
        for (int i = 0; i < enemies.Length; i++)
        {
            // The enemies are placed along z = 0 at x = 6, 12 and 18, each with radius 1 and its
            // own EnemyType in array order.
            Trigger(Make("Enemy" + (i + 1), null, typeof(EnemyController)), 6 * (i + 1), 0, 1).GetComponent<EnemyController>().enemyType = enemies[i];
        }
        GameObject mushrooms = Make("Mushrooms", null);
        // The two mushrooms at x = -4 and -6 are children of Mushrooms and have smaller triggers
        // of radius 0.5.
        Trigger(Make("Mushroom1", mushrooms, typeof(Mushroom)), -4, 0, 0.5f);
        Trigger(Make("Mushroom2", mushrooms, typeof(Mushroom)), -6, 0, 0.5f);
        // The End trigger at (0, 0, -10) carries the QuestionaryCollider.
        Trigger(Make("End", null, typeof(QuestionaryCollider)), 0, -10, 1);
    }

    static void BuildCredits()
    {
        Credits credits = Make("Credits", null, typeof(Credits)).GetComponent<Credits>();
        // The credits scene has one Credits object with its canvas as a child.
        credits.CreditCanvas = Ui("CreditCanvas", credits.gameObject, typeof(Canvas));
    }
}
