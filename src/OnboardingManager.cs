/*
 * Runs the tutorial as a state machine over LevelState. StartOnboarding rewinds the script asset
 * and heads for LevelSetup, which builds a level from the current stage. Level then shows the next
 * stage text and spawns the shapes, and a tap on a rotator records a PlayerChoice and leads to
 * Reset. Reset either moves to the next stage or goes back to Level for another try. Every change
 * of state goes through the TransitionTo coroutine: it waits, enters Transition, and Update then
 * feeds progress to cubeRotator until EndTransition applies the destination. Static events tell
 * listeners about start, stage changes, success, failure and completion.
 */
using System;
using System.Collections;
using UnityEngine;
using Firebase.Analytics;

public class OnboardingManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other objects can reach the manager through the class; a second instance
    /// would overwrite it.
    /// </summary>
    public static OnboardingManager Instance;
    public UIManager UI;
    public RotatorController rotators;

    [SerializeField] public GameObject standardTaskContainer;
    [SerializeField] public GameObject taskShapeContainer;
    [SerializeField] public GameObject solutionContainer;

    [SerializeField] public SolutionCubeRotator cubeRotator;

    private Level currentLevel;
    private GameObject currentContainer;
    private PlayerChoice playerChoice;
    private OnboardingScript currentScript;

    /// <summary>
    /// Update acts only in the Level and Transition states, so any other state leaves this manager
    /// idle each frame.
    /// </summary>
    public LevelState levelState = LevelState.Idle;
    /// <summary>
    /// Unpause restores this state; TransitionTo also writes Transition here when its delay ends
    /// during a pause.
    /// </summary>
    public LevelState returnToAfterPause = LevelState.Idle;

    public LevelState transitionTo;
    public TransitionType transitionType = TransitionType.Frame;

    private ShapeColorManager shapeColors;

    /// <summary>
    /// TransitionTo overwrites all three values, so these starting values only matter before the
    /// first transition.
    /// </summary>
    private float transitionTime = 2f;
    private float transitionProgress = 1f;
    private float transitionTimeElapsed = 0f;

    public float frameRotationTime = .5f;
    public float comboTransitionTime = .2f;

    public delegate void OnboardingEventHandler(OnboardingScript script);
    public static event OnboardingEventHandler OnOnboardingStart;
    public static event OnboardingEventHandler OnOnboardingScriptStageChange;
    public static event OnboardingEventHandler OnOnboardingLevelSuccess;
    public static event OnboardingEventHandler OnOnboardingLevelFail;
    public static event OnboardingEventHandler OnOnboardingComplete;

    private EnterTheDarkMode darkModeController;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        shapeColors = GetComponent<ShapeColorManager>();
        darkModeController = GetComponent<EnterTheDarkMode>();

        // The handler is added in Start and removed in OnDestroy, so it does not stay attached to
        // the static GameManager event after this object is gone.
        GameManager.OnGameStateChange += FollowGameState;
    }

    void OnDestroy()
    {
        GameManager.OnGameStateChange -= FollowGameState;
    }

    public void StartOnboarding(OnboardingScript script)
    {
        // The Idle case has no branch in SetLevelState, so this only stops Update from acting on
        // the previous run while the script is reset.
        SetLevelState(LevelState.Idle);
        darkModeController.SetMode(EnterTheDarkMode.Mode.LIGHT, 5f);
        // The asset keeps its stage and text indexes between runs, so each stage's text index goes
        // back to -1 here and Assign puts stage back to 0.
        script.ResetScript();

        currentScript = script.Assign();
        // A null level makes the LevelSetup case build a new one.
        currentLevel = null;

        cubeRotator.Reset();
        rotators.DeactivateAllVertices();

        // With a time of 0, Update divides by zero on the first frame, so progress jumps past 1
        // and the transition ends on the following frame.
        StartCoroutine(TransitionTo(LevelState.LevelSetup, TransitionType.Frame, 0f, 0f));

        if (OnOnboardingStart != null) OnOnboardingStart(currentScript);

        AnalyticsEventManager.Instance.Dispatch(FirebaseAnalytics.EventTutorialBegin, new Parameter("tutorial_name", currentScript.name));
    }

    public void ClearLevelObjects()
    {
        // Only the spawned shape inside the solution container is removed, while the task
        // container instance is destroyed as a whole.
        ShapeSpawner solutionSpawner = solutionContainer.GetComponentInChildren<ShapeSpawner>();
        if (solutionSpawner != null)
        {
            solutionSpawner.ClearShape();
        }

        if (currentContainer != null)
            Destroy(currentContainer);
    }

    void Update()
    {
        switch (levelState)
        {
            case LevelState.Level:
                // Taps count only once the stage has shown its last text; before that the player
                // reads the texts.
                if (!currentScript.CurrentStage().hasReachedFinalState) break;

                // Only touches are read here, and only in the Began phase, so one tap gives one
                // choice.
                if (Input.touchCount > 0)
                {
                    Touch touch = Input.GetTouch(0);
                    if (touch.phase == TouchPhase.Began)
                    {
                        RaycastHit hit;
                        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(0).position), out hit))
                        {
                            // Hits on anything not tagged "Rotator" are ignored.
                            if (hit.transform.tag == "Rotator")
                            {
                                // This undoes the blocking and highlighting that ShowOptions
                                // applied, so all rotators are back to normal during the check.
                                rotators.UnblockAllRotators();
                                rotators.DeactivateAllVertices();

                                RotatorData rotatorData = hit.transform.gameObject.GetComponent<RotatorData>();
                                // rotationIdx is later compared with currentLevel.solutionId in
                                // the Reset case.
                                playerChoice = new PlayerChoice() { rotation = rotatorData.rotation, rotationIdx = rotatorData.rotationIdx };
                                cubeRotator.SetAngle(playerChoice.rotation);

                                // The Reset state is entered only after the cube has had
                                // frameRotationTime to turn to the chosen angle.
                                StartCoroutine(TransitionTo(LevelState.Reset, TransitionType.Frame, 0f, frameRotationTime));
                            }
                        }
                    }
                }

                break;

            case LevelState.Transition:
                // For example, with a time of 0.5 s and 0.1 s frames, progress goes 0.2, 0.4, 0.6,
                // 0.8 and about 1.0, and the next frame calls EndTransition.
                if (transitionProgress < 1f)
                {
                    transitionTimeElapsed += Time.deltaTime;
                    transitionProgress = transitionTimeElapsed / transitionTime;

                    cubeRotator.UpdateTransition(transitionProgress);
                }
                else
                {
                    EndTransition();
                }
                break;
        }
    }

    void StartLevel(Level level)
    {
        // The spawner is fetched first; ClearLevelObjects only clears its shape, so the spawner
        // can be reused below.
        ShapeSpawner solutionSpawner = solutionContainer.GetComponentInChildren<ShapeSpawner>();

        ClearLevelObjects();

        // Pick a random colour and set the shapes to it
        Color color = shapeColors.RandomColor;
        // sharedMaterial changes the material asset itself, so every renderer using it gets the
        // colour, and task and solution always match.
        level.taskShape.GetComponent<Renderer>().sharedMaterial.SetColor("_Color", color);
        level.solutionShape.GetComponent<Renderer>().sharedMaterial.SetColor("_Color", color);

        // Each level gets a new task container instance, and ClearLevelObjects destroys the
        // previous one.
        currentContainer = Instantiate(standardTaskContainer, taskShapeContainer.transform);

        ShapeSpawner taskSpawner = currentContainer.GetComponentInChildren<ShapeSpawner>();

        // Match levels hand the angle to the animated rotator instead of rotating the parent at
        // once.
        if (level.levelType == LevelType.Match)
            taskSpawner.animateRotation = true;

        taskSpawner.SpawnShape(level.taskShape, level.solutionRotation);
        solutionSpawner.SpawnShape(level.solutionShape, level.solutionRotation);

        // If the stage has no further text, the task rotation starts after the spawner's delay.
        // Otherwise AdvanceOnboarding starts it when shouldRotateShape comes true.
        if (currentScript.CurrentStage().hasReachedFinalState)
        {
            taskSpawner.StartTransitionDelayed();
        }

        playerChoice = null;

        // The flag stops AdvanceOnboarding from spawning the level again when Level is re-entered
        // after a failed try or a pause.
        level.levelStarted = true;
    }

    Level MakeLevel(LevelType levelType)
    {
        Level newLevel = new Level(levelType);

        // Picks one entry of the stage's possibleSolutions at random (the upper bound is
        // exclusive); for example, {2, 5} gives rotation index 2 or 5.
        int randomRotationIndex = currentScript.CurrentStage().possibleSolutions[UnityEngine.Random.Range(0, currentScript.CurrentStage().possibleSolutions.Length)];

        // Only Match uses Classic shapes; MatchFast and Join ask for Token shapes.
        ShapeType type = levelType == LevelType.Match ? ShapeType.Classic : ShapeType.Token;

        // If no shape is found, MakeLevel returns null, and the Level case then only logs a
        // warning.
        Shape shape = GameManager.Instance.GetShape(type, Difficulty.Low, randomRotationIndex);
        if (shape != null)
        {
            // A Join shape's prefab supplies the task and the solution as its first two children;
            // Match and MatchFast show the same object twice.
            switch (levelType)
            {
                case LevelType.Match:
                case LevelType.MatchFast:
                    newLevel.taskShape = shape.shape;
                    newLevel.solutionShape = shape.shape;
                    break;

                case LevelType.Join:
                    newLevel.taskShape = shape.shape.transform.GetChild(0).gameObject;
                    newLevel.solutionShape = shape.shape.transform.GetChild(1).gameObject;
                    break;
            }

            // solutionId is what a tapped rotator's rotationIdx must equal for success.
            newLevel.solutionId = shape.rotationId;
            newLevel.solutionRotation = shape.rotation;

            newLevel.shapeType = ShapeType.Classic;

            return newLevel;
        }

        return null;
    }

    public void Skip()
    {
        // Idle stops Update from acting, and no transition started earlier may change state later.
        StopAllCoroutines();
        SetLevelState(LevelState.Idle);
        // Listeners such as the tutorial UI clear themselves on this event, the same as on normal
        // completion.
        if (OnOnboardingComplete != null) OnOnboardingComplete(currentScript);

        AnalyticsEventManager.Instance.Dispatch("tutorial_skipped", new Parameter("tutorial_name", currentScript.name));
    }

    public void SetLevelState(LevelState state)
    {
        levelState = state;

        switch (state)
        {
            case LevelState.LevelSetup:
                // A new level is built only at the start of a run (null) or after a success
                // (levelDone); a failed try returns to Level and keeps its level.
                if (currentLevel == null || currentLevel.levelDone)
                {
                    // CurrentStage indexes the stage array directly, so it must not be called once
                    // stage has reached the end.
                    if (!currentScript.IsCompleted())
                    {
                        currentLevel = MakeLevel(currentScript.CurrentStage().levelType);
                        StartCoroutine(TransitionTo(LevelState.Level, TransitionType.Frame, 0f, .1f));
                    }
                }

                // After the last success, stage++ has made IsCompleted true, so this LevelSetup
                // ends the run instead of building a level.
                if (currentScript.IsCompleted())
                {
                    SetLevelState(LevelState.Idle);
                    if (OnOnboardingComplete != null) OnOnboardingComplete(currentScript);

                    AnalyticsEventManager.Instance.Dispatch(FirebaseAnalytics.EventTutorialComplete, new Parameter("tutorial_name", currentScript.name));
                }
                break;

            case LevelState.Level:
                // Each entry into Level with an unfinished level moves the stage text on by one,
                // and spawns the level the first time.
                if (currentLevel != null && !currentLevel.levelDone)
                {
                    AdvanceOnboarding();
                }
                else if (currentLevel == null)
                {
                    Debug.LogWarning("Onboarding level null <color=red>:(</color>");
                }
                break;

            case LevelState.Reset:
                // Success marks the level done and raises the success event before stage++, so
                // listeners still read the stage that was just solved.
                if (currentLevel.solutionId == playerChoice.rotationIdx)
                {
                    currentLevel.levelDone = true;

                    if (OnOnboardingLevelSuccess != null) OnOnboardingLevelSuccess(currentScript);

                    currentScript.stage++;

                    // stage has already been incremented, so the longer 2 s delay applies only
                    // after the final stage.
                    float timeDelay = currentScript.IsCompleted() ? 2f : 1.5f;

                    StartCoroutine(TransitionTo(LevelState.LevelSetup, TransitionType.Frame, timeDelay, frameRotationTime));

                    // The cube resets at once, while the coroutine only changes state after its
                    // delay.
                    cubeRotator.Reset();
                }
                else
                {
                    if (OnOnboardingLevelFail != null) OnOnboardingLevelFail(currentScript);

                    // On a failure the level stays unfinished and its text is already final, so
                    // returning to Level mainly shows the rotator options again.
                    StartCoroutine(TransitionTo(LevelState.Level, TransitionType.Frame, 1.5f, frameRotationTime));

                    cubeRotator.Reset();
                }

                break;
        }
    }

    public IEnumerator TransitionTo(LevelState destination, TransitionType type, float delay, float time = 1f)
    {
        // The delay is in scaled seconds, so a zero time scale holds the transition here.
        yield return new WaitForSeconds(delay);

        // During a pause the transition is queued through returnToAfterPause, and the fields below
        // are still set, so Unpause starts it from progress 0.
        if (levelState != LevelState.Paused)
            SetLevelState(LevelState.Transition);
        else
            returnToAfterPause = LevelState.Transition;

        transitionType = type;
        transitionTo = destination;
        transitionTime = time;
        transitionTimeElapsed = 0f;
        transitionProgress = 0f;
    }

    public void EndTransition()
    {
        // The destination state is applied last, and it may start the next TransitionTo coroutine
        // at once.
        UI.HideLevelText();
        cubeRotator.ResetRotation();
        SetLevelState(transitionTo);
    }

    void FollowGameState(GameManager.GameState state)
    {
        switch (state)
        {
            case GameManager.GameState.Paused:
                Pause();
                break;
            case GameManager.GameState.Onboarding:
                // Only an actual pause of this manager is undone when the game returns to
                // Onboarding.
                if (levelState == LevelState.Paused)
                    Unpause();
                break;
        }
    }

    void Pause()
    {
        // Unpause re-enters the saved state through SetLevelState, so its entry logic runs again.
        // Level, for example, calls AdvanceOnboarding once more, while Transition resumes from its
        // saved progress.
        returnToAfterPause = levelState;
        SetLevelState(LevelState.Paused);
    }

    void Unpause()
    {
        SetLevelState(returnToAfterPause);
    }

    void SetChildrenActive(bool state)
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(state);
        }
    }

    public void AdvanceOnboarding()
    {
        // The text index moves on before StartLevel, so StartLevel's final-state check sees the
        // new index; a stage with one text is final after the first call.
        OnboardingScriptStage scriptStage = currentScript.CurrentStage();
        if (!scriptStage.hasReachedFinalState)
            scriptStage.Advance();

        if (!currentLevel.levelStarted)
        {
            StartLevel(currentLevel);
        }

        // Only the rotators listed in the stage's nooksEnabled become tappable and highlighted.
        if (scriptStage.hasReachedFinalState)
        {
            rotators.ShowOptions(currentScript.CurrentStage().nooksEnabled);
        }

        // This is true only while the text index equals rotateShapeOnTextIndex and is above 0.
        if (scriptStage.shouldRotateShape)
        {
            currentContainer.GetComponentInChildren<ShapeSpawner>().StartTransition();
        }

        // The UI reads the stage's currentOnboardingText in response to this event.
        if (OnOnboardingScriptStageChange != null) OnOnboardingScriptStageChange(currentScript);
    }

    [Serializable]
    public enum LevelState
    {
        Idle,
        Init,
        LevelSetup,
        Level,
        Reset,
        Transition,
        Paused
    }

    [Serializable]
    public enum TransitionType
    {
        Frame,
        Combo,
        All
    }
}
