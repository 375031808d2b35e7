/*
 * Tests the visual effect components on small hand-built scenes: touch confetti, UI reward
 * confetti, the spinning menu letter, border lines, dash colors and the dark-mode camera fade.
 * Templates sit under an inactive Prefabs object so they never run themselves; the controllers
 * clone them. Each test activates its root once everything is set up and steps time with
 * EngineHost. It then checks transforms, colors, velocities and children as they appear and go
 * away.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectsTest : SceneTest
{
    [Fact]
    public void ConfettiSpraysFallsAndIsRemoved()
    {
        GameObject root = Scene.Root("Confetti");
        GameObject prefabs = Scene.Add("Prefabs", root.transform);
        prefabs.SetActive(false);
        GameObject piece = Scene.Add("Piece", prefabs.transform, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(DestroyWhenBelowY));
        // Pieces destroy themselves once they fall below y -5, which empties the spray within 3 s.
        piece.GetComponent<DestroyWhenBelowY>().yThreshold = -5f;
        ConfettiController spray = Scene.Add<ConfettiController>("Spray", root.transform);
        spray.template = piece;
        spray.sprites = new[] { Scene.Asset<Sprite>("a"), Scene.Asset<Sprite>("b") };
        spray.colors = new[] { new Color(1f, 0f, 0f) };
        spray.maxParticles = 6;
        spray.minScale = 0.5f;
        spray.maxScale = 0.8f;
        spray.xForceMin = spray.yForceMin = 1f;
        spray.xForceMax = spray.yForceMax = 2f;
        root.SetActive(true);

        // A touch at (10, 10) makes one burst, which is visible after one frame.
        EngineHost.Touch(new Vector2(10f, 10f));
        EngineHost.RunFrame();
        Transform[] pieces = spray.transform.Cast<Transform>().ToArray();
        Assert.Equal(6, pieces.Length);
        Assert.All(pieces, p =>
        {
            Assert.InRange(p.localScale.x, 0.5f, 0.8f);
            Assert.Equal(new Color(1f, 0f, 0f), p.GetComponent<SpriteRenderer>().color);
            Assert.NotNull(p.GetComponent<SpriteRenderer>().sprite);
            // A velocity of 1 to 2 on each axis gives a speed from about 1.41 (√2) to 2.83 (√8),
            // inside the checked range of 1 to 3.
            Assert.InRange(p.GetComponent<Rigidbody2D>().velocity.magnitude, 1f, 3f);
        });
        EngineHost.RunSeconds(3f);
        Assert.Equal(0, spray.transform.childCount);
    }

    [Fact]
    public void UIConfettiFliesOutFadesAndEnds()
    {
        GameScene s = new GameScene().Start();
        // Uses GameScene's confetti prefab: 5 pieces, a movement range of 100, 1 s of animation,
        // with fading from progress 0.6.
        UIConfettiController confetti = Object.Instantiate(s.announcer.confetti, s.ui.transform).GetComponent<UIConfettiController>();
        // At 0.5 s, progress 0.5 is below the 0.6 threshold, so some pieces have moved out past 10
        // and all are still fully opaque.
        EngineHost.RunSeconds(0.5f);
        Image[] pieces = confetti.GetComponentsInChildren(typeof(Image)).Cast<Image>().ToArray();
        Assert.Equal(5, pieces.Length);
        Assert.Contains(pieces, p => p.transform.localPosition.magnitude > 10f);
        Assert.All(pieces, p => Assert.Equal(1f, p.color.a));
        // At 0.8 s every piece is partly faded. By 1.1 s the controller has destroyed itself, and
        // a destroyed object compares equal to null.
        EngineHost.RunSeconds(0.3f);
        Assert.All(pieces, p => Assert.InRange(p.color.a, 0.01f, 0.99f));
        EngineHost.RunSeconds(0.3f);
        Assert.True(confetti == null);
    }

    [Fact]
    public void MenuLetterSpinsWhenDraggedAndIdlesWithItsTilt()
    {
        GameObject root = Scene.Root("Menu");
        Camera camera = Scene.MainCamera(root.transform);
        GameObject letter = Scene.Add("Letter", root.transform, typeof(BoxCollider), typeof(Rigidbody), typeof(ObjectSpinController), typeof(RandomObjectRotation));
        // Tagged MenuLetter, tilted 20 degrees on x, with a fixed idle rotation of 30 degrees per
        // second.
        letter.tag = "MenuLetter";
        letter.transform.localEulerAngles = new Vector3(20f, 0f, 0f);
        letter.GetComponent<Rigidbody>().angularDrag = 5f;
        letter.GetComponent<ObjectSpinController>().objectCam = camera;
        letter.GetComponent<RandomObjectRotation>().rotationSpeedMin = 30f;
        letter.GetComponent<RandomObjectRotation>().rotationSpeedMax = 30f;
        root.SetActive(true);
        EngineHost.RunSeconds(1f);
        Assert.Equal(20f, letter.transform.localEulerAngles.x, 2);
        // The idle turn may go either way, so y is folded: 30 stays 30, and 330 becomes 360 - 330
        // = 30, both inside 28 to 31. The x tilt stays at 20.
        Assert.InRange(Mathf.Min((int)letter.transform.localEulerAngles.y, 360 - (int)letter.transform.localEulerAngles.y), 28, 31);

        // A touch on the letter's screen point, a move of -1000 in x and a release make one swipe.
        Vector2 point = camera.WorldToScreenPoint(letter.transform.position);
        EngineHost.Touch(point);
        EngineHost.RunFrame();
        EngineHost.Touch(point, TouchPhase.Moved, new Vector2(-1000f, 0f));
        EngineHost.RunFrame();
        EngineHost.Touch(point, TouchPhase.Ended);
        EngineHost.RunFrame();
        ObjectSpinController spin = letter.GetComponent<ObjectSpinController>();
        Assert.True(spin.isRotating);
        Assert.True(letter.GetComponent<Rigidbody>().angularVelocity.magnitude > 0.05f);
        // Angular drag 5 brings the letter to rest within 2 s.
        EngineHost.RunSeconds(2f);
        Assert.False(spin.isRotating);
    }

    [Fact]
    public void BordersShowTheLineThatIsSeen()
    {
        GameObject root = Scene.Root("Frame");
        Scene.MainCamera(root.transform);
        GameObject prefabs = Scene.Add("Prefabs", root.transform);
        prefabs.SetActive(false);
        GameObject[] lines = { Scene.Add("Continuous", prefabs.transform, typeof(LineRenderer)), Scene.Add("Dashed", prefabs.transform, typeof(LineRenderer)) };
        // Front sits at z 0 and back at z 3 with dashState set; both get the same two line
        // prefabs.
        BorderController front = Border("Front", root.transform, lines, 0f);
        BorderController back = Border("Back", root.transform, lines, 3f);
        back.dashState = true;
        GameObject divider = Scene.Add("Divider", root.transform, typeof(BoxCollider));
        divider.transform.localPosition = new Vector3(10f, 0f, 0f);
        DashColorFlipper dash = Scene.Add("Dash", root.transform, typeof(LineRenderer), typeof(BoxCollider), typeof(DashColorFlipper)).GetComponent<DashColorFlipper>();
        dash.foreColor = new Color(0f, 0f, 0f);
        dash.backColor = new Color(1f, 1f, 1f);
        dash.speed = 0.25f;
        dash.GetComponent<LineRenderer>().startColor = new Color(0f, 0f, 0f);
        root.SetActive(true);
        EngineHost.RunSeconds(0.1f);

        // After 0.1 s, the border at z 0 shows the continuous line and the one at z 3 holds only a
        // dashed clone. Moving back to z -3 swaps them.
        Assert.Equal("Continuous(Clone)", front.transform.GetChild(0).name);
        Assert.Equal(new[] { "Dashed(Clone)" }, back.transform.Cast<Transform>().Select(t => t.name));
        back.transform.localPosition = new Vector3(0f, 0f, -3f);
        EngineHost.RunSeconds(0.1f);
        Assert.Equal("Continuous(Clone)", back.transform.GetChild(0).name);
        Assert.Equal("Dashed(Clone)", front.transform.GetChild(0).name);

        // While the divider is at x 10, the dash ends black. Moving the divider onto the dash at
        // the origin turns the end color's green to 1 within 0.1 s, and moving it away sets it
        // back to 0.
        LineRenderer line = dash.GetComponent<LineRenderer>();
        Assert.Equal(new Color(0f, 0f, 0f), line.endColor);
        divider.transform.localPosition = Vector3.zero;
        EngineHost.RunSeconds(0.1f);
        Assert.Equal(1f, line.endColor.g);
        divider.transform.localPosition = new Vector3(10f, 0f, 0f);
        EngineHost.RunSeconds(0.1f);
        Assert.Equal(0f, line.endColor.g);
    }

    /// <summary>
    /// Builds a border on the Frame layer at the given z, with a box collider and the two line
    /// prefabs.
    /// </summary>
    static BorderController Border(string name, Transform parent, GameObject[] lines, float z)
    {
        BorderController border = Scene.Add("Border" + name, parent, typeof(BoxCollider), typeof(BorderController)).GetComponent<BorderController>();
        border.gameObject.layer = LayerMask.NameToLayer("Frame");
        border.transform.localPosition = new Vector3(0f, 0f, z);
        border.continuousLine = lines[0];
        border.dashedLine = lines[1];
        return border;
    }

    [Fact]
    public void DashesPastTheDividerFadeToTheBackground()
    {
        GameObject root = Scene.Root("Dashes");
        DashColorController dashes = Scene.Add<DashColorController>("Dashes", root.transform);
        dashes.foregroundColor = new Color(0f, 0f, 0f);
        dashes.backgroundColor = new Color(1f, 1f, 1f);
        dashes.divider = Scene.Add("Divider", root.transform);
        // With the divider at y 2, after 2.1 s the near line starts in the foreground color and
        // the line at (1, 0, 1) ends in the background color.
        dashes.divider.transform.localPosition = new Vector3(0f, 2f, 0f);
        LineRenderer near = Scene.Add<LineRenderer>("Near", dashes.transform);
        LineRenderer past = Scene.Add<LineRenderer>("Past", dashes.transform);
        past.transform.localPosition = new Vector3(1f, 0f, 1f);
        root.SetActive(true);
        EngineHost.RunSeconds(2.1f);
        Assert.Equal(new Color(0f, 0f, 0f), near.startColor);
        Assert.Equal(new Color(1f, 1f, 1f), past.endColor);
    }

    [Fact]
    public void DarkModeFadesTheBackground()
    {
        GameObject root = Scene.Root("Dark");
        Camera camera = Scene.MainCamera(root.transform);
        camera.backgroundColor = new Color(1f, 1f, 1f);
        EnterTheDarkMode dark = Scene.Add<EnterTheDarkMode>("Onboarding", root.transform);
        dark.darkColor = new Color(0f, 0f, 0f);
        root.SetActive(true);

        // Linear trace over 2 s: at 1 s, red is 1 + (0 - 1) × 0.5 = 0.5, and past 2 s the
        // background is black. LIGHT then returns to the camera's white within 1 s.
        dark.SetMode(EnterTheDarkMode.Mode.DARK, 2f);
        EngineHost.RunSeconds(1f);
        Assert.Equal(0.5f, camera.backgroundColor.r, 2);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(new Color(0f, 0f, 0f), camera.backgroundColor);
        dark.SetMode(EnterTheDarkMode.Mode.LIGHT, 1f);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(new Color(1f, 1f, 1f), camera.backgroundColor);
    }
}
