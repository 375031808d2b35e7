/*
 * Exercises the small scene components one at a time. Each test builds a root and adds and
 * configures components while it is inactive. It then activates the root and runs frames or
 * seconds on the engine host before checking positions, files, active flags and animator state.
 * Global state touched here, such as Screen.safeArea and the current directory, is put back
 * afterwards.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneBehavioursTest : SceneTest
{
    [Fact]
    public void LayoutHelpersPlaceAndSize()
    {
        GameObject root = Scene.Root("Layout");
        Camera camera = Scene.MainCamera(root.transform);
        // A stays at the root origin and B sits 2 units along X, which gives the size helper a
        // known world distance.
        GameObject a = Scene.Add("A", root.transform), b = Scene.Add("B", root.transform);
        b.transform.localPosition = new Vector3(2f, 0f, 0f);
        PositionRelativeToGameObject follow = Scene.Add<PositionRelativeToGameObject>("Follow", root.transform);
        follow.obj = b;
        PositionRelativeToScreenEdge edge = Scene.Add<PositionRelativeToScreenEdge>("Edge", root.transform);
        edge.marginLeft = 3f;
        SizeRelativeToGameObjectDistance size = Scene.Add("Size", root.transform, typeof(RectTransform), typeof(SizeRelativeToGameObjectDistance)).GetComponent<SizeRelativeToGameObjectDistance>();
        size.obj1 = a;
        size.obj2 = b;
        size.modifier = 0.1f;
        AdjustGUIToSafeArea top = Scene.Add<AdjustGUIToSafeArea>("Top", root.transform);
        // Placed above the 1800 px safe area, so it has to be pulled down to the safe top edge.
        top.transform.localPosition = new Vector3(5f, 1900f, 0f);
        UnityEngine.Screen.safeArea = new Rect(0f, 0f, 1080f, 1800f);
        camera.gameObject.AddComponent<ShapeCameraController>();
        root.SetActive(true);
        EngineHost.RunFrame();

        Vector3 screenB = camera.WorldToScreenPoint(b.transform.position);
        Assert.Equal(screenB, follow.transform.position);
        Assert.Equal(-7f, edge.transform.position.z, 4);
        // The width is expected to be the screen distance between A and B plus 40.
        Assert.Equal(Vector3.Distance(camera.WorldToScreenPoint(Vector3.zero), screenB) + 40f, size.GetComponent<RectTransform>().sizeDelta.x, 3);
        Assert.Equal(new Vector3(5f, 1800f, 0f), top.transform.position);
        Assert.Equal(DepthTextureMode.DepthNormals, camera.depthTextureMode);
        // Screen.safeArea is static, so it is reset to the full 1080 by 1920 screen for the tests
        // that follow.
        UnityEngine.Screen.safeArea = new Rect(0f, 0f, 1080f, 1920f);
    }

    [Fact]
    public void ScreenshotKeyWritesNumberedFiles()
    {
        // Screenshots go to a Screenshots folder under the current directory. The test therefore
        // switches to a throwaway temp folder, and the finally block restores the old directory
        // and deletes the folder.
        string folder = Directory.CreateTempSubdirectory().FullName;
        string cwd = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(folder);
        try
        {
            GameObject root = Scene.Root("Capture");
            CaptureScreenshot capture = Scene.Add<CaptureScreenshot>("Capture", root.transform);
            capture.triggerKey = KeyCode.P;
            capture.additionalInfo = "menu";
            root.SetActive(true);
            EngineHost.PressKey(KeyCode.Space);
            EngineHost.RunFrame();
            // Space is not the trigger key, so no folder exists yet.
            Assert.False(Directory.Exists("Screenshots"));
            EngineHost.PressKey(KeyCode.P);
            EngineHost.RunFrame();
            EngineHost.PressKey(KeyCode.P);
            EngineHost.RunFrame();

            // Two presses give files numbered from 0, with additionalInfo in the name. Sorting
            // makes the check independent of the order in which files are listed.
            Assert.Equal(new[] { "screenshot_menu_0.png", "screenshot_menu_1.png" }, Directory.GetFiles("Screenshots").Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes("Screenshots/screenshot_menu_0.png").Take(4));
        }
        finally
        {
            Directory.SetCurrentDirectory(cwd);
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void SmallUIBehavioursActOnEnableAndStart()
    {
        GameObject root = Scene.Root("UI");
        PopUpCard card = Scene.Add<PopUpCard>("Card", root.transform);
        card.closeAfterSeconds = 0.5f;
        SetObjectStateOnEnabled setter = Scene.Add<SetObjectStateOnEnabled>("Setter", root.transform);
        setter.objects = new[] { Scene.Add("Hint", root.transform) };
        AddRemoveAnimationBehaviour shape = Scene.Add("Shape", root.transform, typeof(Animator), typeof(AddRemoveAnimationBehaviour)).GetComponent<AddRemoveAnimationBehaviour>();
        UIAnimationSetter parent = Scene.Add<UIAnimationSetter>("Parent", root.transform);
        parent.animationTrigger = UIAnimationSetter.AnimationTrigger.OnEnabled;
        parent.animationState = UIAnimationSetter.AnimationState.Bulge;
        UIAnimationSetter child = Scene.Add<UIAnimationSetter>("Child", parent.transform);
        child.animationState = UIAnimationSetter.AnimationState.NinetyBulge;
        root.SetActive(true);
        // 0.6 s outlasts the card's 0.5 s close delay.
        EngineHost.RunSeconds(0.6f);

        Assert.False(card.gameObject.activeSelf);
        Assert.False(setter.objects[0].activeSelf);
        Assert.Equal("ShapeEnter", shape.GetComponent<Animator>().trigger);
        Assert.Equal("Bulge", parent.GetComponent<Animator>().state);
        // The child's trigger was left at its default, yet it is expected to end in its own state,
        // not its parent's.
        Assert.Equal("NinetyBulge", child.GetComponent<Animator>().state);

        // The hint is reactivated and the setter is toggled off and on, which shows that the
        // setter deactivates its objects again on every enable.
        setter.objects[0].SetActive(true);
        setter.gameObject.SetActive(false);
        setter.gameObject.SetActive(true);
        Assert.False(setter.objects[0].activeSelf);
        shape.Remove();
        EngineHost.RunFrame();
        // Unity's overloaded equality reports a destroyed object as null, so this checks that
        // Remove led to destruction within one frame.
        Assert.True(shape == null);
    }

    [Fact]
    public void CubeButtonSetsTheAngleAndTellsListeners()
    {
        GameObject root = Scene.Root("Buttons");
        SolutionCubeRotator cube = Scene.Add<SolutionCubeRotator>("Cube", root.transform);
        cube.tag = "SolutionCube";
        CubeButtonBehaviour button = Scene.Add<CubeButtonBehaviour>("Button", root.transform);
        button.rotateX = 90f;
        root.SetActive(true);
        EngineHost.RunFrame();

        // The first click comes before the handler is added, so the counter sees only the second
        // click.
        button.OnClick();
        int choices = 0;
        CubeButtonBehaviour.OnPlayerChoice += () => choices++;
        button.OnClick();
        cube.ResetRotation();
        // After two clicks and ResetRotation, the cube is expected at exactly rotateX on X.
        // Unity's Vector3 equality allows a tiny tolerance.
        Assert.True(new Vector3(90f, 0f, 0f) == cube.transform.eulerAngles);
        Assert.Equal(1, choices);
    }

    [Fact]
    public void TapAnimationsAndVertexLoops()
    {
        TutorialScene scene = TutorialScene.Build();
        scene.root.SetActive(true);
        EngineHost.RunFrame();
        RotatorController rotators = scene.rotators;
        rotators.TriggerTapAnimation(2);
        Assert.Equal("Click", rotators.nookMarkers[2].GetComponent<Animator>().trigger);

        rotators.ActivateAllVertices();
        VertexColorManager loop = rotators.vertices[0], once = rotators.vertices[1];
        Assert.All(rotators.vertices, v => Assert.Equal("IndicateUI", v.GetComponent<Animator>().state));
        // Vertex 1 plays once and vertex 0 keeps looping. The looping vertex stays active after a
        // finished cycle until StopNextLoop is called, while the one-shot vertex deactivates at
        // its first finish.
        once.PlayAnimationOneShot();
        loop.color = new Color(0f, 1f, 0f);
        // A frame passes so that the new color reaches the renderer's material.
        EngineHost.RunFrame();
        Assert.Equal(new Color(0f, 1f, 0f), loop.GetComponent<Renderer>().material.color);
        loop.OnAnimationFinished();
        once.OnAnimationFinished();
        Assert.True(loop.gameObject.activeSelf);
        Assert.False(once.gameObject.activeSelf);
        loop.StopNextLoop();
        loop.OnAnimationFinished();
        Assert.False(loop.gameObject.activeSelf);
    }

    [Fact]
    public void RandomLooksDoNotRepeat()
    {
        GameObject root = Scene.Root("Looks");
        ShapeTextureManager textures = Scene.Add<ShapeTextureManager>("Textures", root.transform);
        // Three distinct textures, so each draw has two choices other than the previous one.
        textures.textures = new[] { "a", "b", "c" }.Select(n => (Texture)Scene.Asset<Texture>(n)).ToList();
        ShapeRotator rotator = Scene.Add<ShapeRotator>("Rotator", root.transform);
        rotator.taskRotations = new[] { new Vector3(0f, 90f, 0f), new Vector3(0f, 0f, 90f) };
        Scene.Add("Frame", rotator.transform);
        // Shape is the second child, added after Frame, and the chosen rotation is expected on it.
        Transform shape = Scene.Add("Shape", rotator.transform).transform;
        root.SetActive(true);
        EngineHost.RunFrame();

        Texture last = null;
        for (int i = 0; i < 20; i++)
        {
            Texture t = textures.RandomTexture;
            Assert.NotEqual(last, t);
            last = t;
        }
        Assert.Contains(rotator.GetRotation(), rotator.taskRotations);
        Assert.True(rotator.GetRotation() == shape.eulerAngles);
    }
}
