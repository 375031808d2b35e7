/*
 * Builds the tutorial's whole object graph in code, then drives it frame by frame on the engine
 * host. Build makes an inactive holder of templates (the shapes and the task container), a
 * GameManager fed those shapes, sound and analytics objects with their toggles, and UI panels of
 * which only the onboarding one starts shown. It also lays one tagged box collider per entry of
 * Rotations in a row, points an OnboardingManager at all of these and writes a three-stage
 * OnboardingScript. Build only creates objects and sets fields; nothing runs until Run calls
 * EngineHost.RunFrame. Tap queues a touch on a rotator's screen position for the next frame, so a
 * Run must follow it, and Run echoes each new onboarding text to the console.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial's scene, built in code with blank placeholder art: shapes are plain renderers with
/// a material, sounds are named clips.
/// </summary>
public class TutorialScene
{
    /// <summary>
    /// One entry per rotator: Build makes Rotations.Length rotators and gives rotator i both entry
    /// i and the index i, so a longer array adds rotators and widens the row.
    /// </summary>
    public static readonly Vector3[] Rotations =
    {
        new Vector3(0, 90, 0), new Vector3(0, 180, 0), new Vector3(0, 270, 0), new Vector3(90, 0, 0),
        new Vector3(270, 0, 0), new Vector3(0, 0, 90), new Vector3(0, 0, 270)
    };

    public GameObject root;
    public GameManager gameManager;
    public OnboardingManager onboarding;
    public OnboardingUIManager onboardingUI;
    public UIManager ui;
    public RotatorController rotators;
    public GameObject taskShapeContainer;
    public OnboardingScript script;

    /// <summary>
    /// Starts empty, so an empty description is never printed but the first non-empty one is.
    /// </summary>
    string shownText = "";

    public static TutorialScene Build()
    {
        TutorialScene scene = new TutorialScene();
        GameObject root = scene.root = Scene.Root("Tutorial");
        GameObject prefabs = Scene.Add("Prefabs", root.transform);
        // Deactivated before anything is put under it, so the templates below are never active in
        // the hierarchy. Their behaviours get no Awake or Update, and their colliders are left out
        // of the physics step.
        prefabs.SetActive(false);

        Scene.MainCamera(root.transform);

        GameObject token = Shape("Token", prefabs.transform);
        Shape("TokenTask", token.transform);
        Shape("TokenSolution", token.transform);
        scene.gameManager = Scene.Add<GameManager>("GameManager", root.transform);
        // shapes[i] pairs with shapeData[i], whose shapeIdx is i; entry 2 is the token, with its
        // task and solution children, and it is the only ShapeType.Token.
        scene.gameManager.shapes = new[] { Shape("Shape0", prefabs.transform), Shape("Shape1", prefabs.transform), token };
        scene.gameManager.shapeData = new List<ShapeDataObj> { Data(0, ShapeType.Classic), Data(1, ShapeType.Classic), Data(2, ShapeType.Token) };
        scene.gameManager.rotations = Rotations;

        GameObject taskContainer = Scene.Add("TaskContainer", prefabs.transform);
        SolutionCubeRotator taskCube = Scene.Add<SolutionCubeRotator>("TaskCube", taskContainer.transform);
        ShapeSpawner taskSpawner = Scene.Add("TaskSpawner", taskCube.transform, typeof(Animator), typeof(ShapeSpawner)).GetComponent<ShapeSpawner>();
        taskSpawner.isRotatable = true;
        taskSpawner.rotator = taskCube;
        taskSpawner.transitionTime = 1f;
        taskSpawner.transitionDelay = 0.5f;

        SoundPlayer sound = Scene.Add("Sound", root.transform, typeof(AudioSource), typeof(SoundPlayer)).GetComponent<SoundPlayer>();
        sound.soundToggle = Scene.Add<Toggle>("SoundToggle", sound.transform);
        sound.rotateStart = Scene.Asset<AudioClip>("rotate-start");
        sound.rotateStop = Scene.Asset<AudioClip>("rotate-stop");
        sound.error = Scene.Asset<AudioClip>("error");
        sound.shapeChange = Scene.Asset<AudioClip>("shape-change");
        sound.reward = Scene.Asset<AudioClip>("reward");
        sound.timer = Scene.Asset<AudioClip>("timer");
        sound.comboBarLevels = new[] { Scene.Asset<AudioClip>("combo-1"), Scene.Asset<AudioClip>("combo-2"), Scene.Asset<AudioClip>("combo-3") };

        AnalyticsEventManager analytics = Scene.Add<AnalyticsEventManager>("Analytics", root.transform);
        analytics.dataToggle = Scene.Add<Toggle>("DataToggle", analytics.transform);

        UIManager ui = scene.ui = Scene.Add<UIManager>("UI", root.transform);
        // Only the onboarding panel starts shown; the Boosters holder added under GameUI below is
        // hidden along with it.
        ui.pauseMenu = Panel("PauseMenu", ui, false);
        ui.gameUI = Panel("GameUI", ui, false);
        ui.unscaledGameUI = Panel("UnscaledGameUI", ui, false);
        ui.gameOverUI = Panel("GameOverUI", ui, false);
        ui.mainMenu = Panel("MainMenu", ui, false);
        ui.onboardingUI = Panel("OnboardingUI", ui, true);
        ui.boosterUIContainer = Scene.Add("Boosters", ui.gameUI.transform).transform;
        ui.announcer = Scene.Add<RewardAnnouncer>("RewardAnnouncer", ui.transform);
        ui.levelTypeChangeUIController = Scene.Add<LevelTypeChangeUIController>("LevelType", ui.transform);
        ui.levelTypeChangeUIController.levelTypeText = Scene.Add<Text>("LevelTypeText", ui.levelTypeChangeUIController.transform);

        // Added onto the onboarding panel itself, so its Description text and Next button are
        // children of that panel and are shown or hidden with it.
        OnboardingUIManager onboardingUI = scene.onboardingUI = ui.onboardingUI.gameObject.AddComponent<OnboardingUIManager>();
        onboardingUI.descriptionText = Scene.Add<Text>("Description", onboardingUI.transform);
        onboardingUI.nextButton = Scene.Add<Button>("Next", onboardingUI.transform);

        RotatorController rotators = scene.rotators = Scene.Add<RotatorController>("Rotators", root.transform);
        rotators.rotators = new BoxCollider[Rotations.Length];
        rotators.vertices = new VertexColorManager[Rotations.Length];
        rotators.nookMarkers = new GameObject[Rotations.Length];
        for (int i = 0; i < Rotations.Length; i++)
        {
            GameObject rotator = Scene.Add("Rotator" + i, rotators.transform, typeof(BoxCollider), typeof(RotatorData));
            rotator.tag = "Rotator";
            // Rotators sit 1.5 apart on y = -3, centred on x = 0: i = 0 gives -4.5, i = 3 gives 0,
            // i = 6 gives 4.5. With BoxCollider's unit size the boxes leave 0.5 gaps, so the
            // host's overlap test finds no pairs among them.
            rotator.transform.localPosition = new Vector3((i - 3) * 1.5f, -3f, 0f);
            rotator.GetComponent<RotatorData>().rotation = Rotations[i];
            rotator.GetComponent<RotatorData>().rotationIdx = i;
            rotators.rotators[i] = rotator.GetComponent<BoxCollider>();
            GameObject vertex = Scene.Add("Vertex" + i, rotator.transform, typeof(Renderer), typeof(Animator));
            vertex.GetComponent<Renderer>().sharedMaterial = Scene.Asset<Material>("Vertex");
            rotators.vertices[i] = vertex.AddComponent<VertexColorManager>();
            rotators.nookMarkers[i] = Scene.Add("Nook" + i, rotator.transform, typeof(Animator));
        }

        OnboardingManager onboarding = scene.onboarding = Scene.Add("Onboarding", root.transform, typeof(ShapeColorManager), typeof(EnterTheDarkMode), typeof(OnboardingManager)).GetComponent<OnboardingManager>();
        onboarding.GetComponent<ShapeColorManager>().colors = new List<Color> { new Color(1f, 0.3f, 0.3f), new Color(0.3f, 0.6f, 1f), new Color(1f, 0.8f, 0.2f) };
        onboarding.UI = ui;
        onboarding.rotators = rotators;
        onboarding.standardTaskContainer = taskContainer;
        // The chained assignment makes the scene and the manager share one TaskShape object,
        // raised to y = 2 above the rotator row.
        onboarding.taskShapeContainer = scene.taskShapeContainer = Scene.Add("TaskShape", root.transform);
        onboarding.taskShapeContainer.transform.localPosition = new Vector3(0f, 2f, 0f);
        onboarding.solutionContainer = Scene.Add("Solution", root.transform);
        onboarding.cubeRotator = Scene.Add<SolutionCubeRotator>("SolutionCube", onboarding.solutionContainer.transform);
        onboarding.cubeRotator.tag = "SolutionCube";
        Scene.Add<ShapeSpawner>("SolutionSpawner", onboarding.cubeRotator.transform);

        scene.script = ScriptableObject.CreateInstance<OnboardingScript>();
        scene.script.name = "Tutorial";
        // Each stage's solution is one of its enabled nooks. For example, the first stage is a
        // Match with solution 0 and nooks 0 and 3 enabled, and the shape turns on text index 2,
        // the third line.
        scene.script.script = new[]
        {
            Stage(LevelType.Match, new[] { "This is your shape.", "The cube below holds it too.", "Watch it turn, then tap the turn that matches." }, 0, new[] { 0, 3 }, 2),
            Stage(LevelType.Match, new[] { "Now find the turn yourself." }, 3, new[] { 1, 3, 5 }, 0),
            Stage(LevelType.Join, new[] { "Two parts this time.", "Tap the turn that joins them." }, 5, new[] { 2, 5, 6 }, 0)
        };
        return scene;
    }

    /// <summary>
    /// Each shape gets the material asset named like the object, so every name passed here needs a
    /// matching material.
    /// </summary>
    static GameObject Shape(string name, Transform parent)
    {
        GameObject shape = Scene.Add(name, parent, typeof(Renderer));
        shape.GetComponent<Renderer>().sharedMaterial = Scene.Asset<Material>(name);
        return shape;
    }

    static ShapeDataObj Data(int index, ShapeType type)
    {
        ShapeDataObj data = ScriptableObject.CreateInstance<ShapeDataObj>();
        data.shapeIdx = index;
        data.type = type;
        data.difficulty = Difficulty.Low;
        return data;
    }

    static Image Panel(string name, UIManager ui, bool active)
    {
        Image screen = Scene.Add<Image>(name, ui.transform);
        screen.gameObject.SetActive(active);
        return screen;
    }

    /// <summary>
    /// The single solution becomes a one-element possibleSolutions array; the success and fail
    /// texts are the same for every stage.
    /// </summary>
    static OnboardingScriptStage Stage(LevelType type, string[] texts, int solution, int[] options, int rotateOnText)
    {
        OnboardingScriptStage stage = ScriptableObject.CreateInstance<OnboardingScriptStage>();
        stage.levelType = type;
        stage.onboardingTexts = texts;
        stage.successText = "Well done!";
        stage.failText = "Not quite. Look again.";
        stage.possibleSolutions = new[] { solution };
        stage.nooksEnabled = options;
        stage.rotateShapeOnTextIndex = rotateOnText;
        return stage;
    }

    /// <summary>
    /// A touch on rotator index's point of the screen in the next frame.
    /// </summary>
    public void Tap(int index)
    {
        // Projects the rotator's world position through Camera.main, which needs a camera tagged
        // MainCamera, and drops the depth when the point becomes a Vector2. The touch only counts
        // once a frame runs, so call Run afterwards.
        EngineHost.Touch(Camera.main.WorldToScreenPoint(rotators.rotators[index].transform.position));
    }

    /// <summary>
    /// Runs frames for the given time, printing each new description text.
    /// </summary>
    public void Run(float seconds)
    {
        // Frames are 1/60 s each, so seconds is rounded to whole frames: Run(1.5) runs 90 frames,
        // and 1/120 s or less runs none.
        for (int i = 0; i < Mathf.RoundToInt(seconds * 60f); i++)
        {
            EngineHost.RunFrame();
            // Only changes are printed. A cleared text is recorded silently, so if the same text
            // comes back later it is printed again.
            if (onboardingUI.descriptionText.text != shownText)
            {
                shownText = onboardingUI.descriptionText.text;
                if (shownText != "") Console.WriteLine("text: " + shownText);
            }
        }
    }
}
