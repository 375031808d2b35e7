/*
 * Builds the game screen once per test. Nothing here activates root; Start does, so tests can add
 * or rewire components first. UIManager's Image and Sprite fields are filled by reflection, each
 * with an object or asset named after its field, which is where test names such as lifeSpriteBig
 * come from. Templates and the confetti prefab sit under an inactive Prefabs object so only their
 * clones run. Several test numbers rest on values fixed here: 5 confetti pieces over 1 s, three
 * combo bars and two combo clips.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game screen's objects as a scene holds them: GameManager, UIManager with its screens, score
/// texts, booster bar, reward announcer (with a confetti prefab) and level type text, the booster
/// controller with its pools, the combo bars and the sound player.
/// </summary>
public class GameScene
{
    public GameObject root;
    public GameObject prefabs;
    public GameManager game;
    public UIManager ui;
    public RewardAnnouncer announcer;
    public BoosterController boosters;
    public ComboController combo;
    public SoundPlayer sound;

    public GameScene()
    {
        root = Scene.Root("Game");
        prefabs = Scene.Add("Prefabs", root.transform);
        prefabs.SetActive(false);
        game = Scene.Add<GameManager>("GameManager", root.transform);

        ui = Scene.Add<UIManager>("UI", root.transform);
        // Every public Image field of UIManager gets its own child. This must run before the lines
        // below, which place texts and the booster bar under gameUI.
        foreach (FieldInfo f in typeof(UIManager).GetFields().Where(f => f.FieldType == typeof(Image)))
        {
            f.SetValue(ui, Scene.Add<Image>(f.Name, ui.transform));
        }
        foreach (FieldInfo f in typeof(UIManager).GetFields().Where(f => f.FieldType == typeof(Sprite)))
        {
            f.SetValue(ui, Scene.Asset<Sprite>(f.Name));
        }
        ui.scoreTexts = new[] { Number("Score", ui.gameUI.transform), Number("ScoreBig", ui.gameUI.transform) };
        ui.highscoreTexts = new[] { Number("Highscore", ui.gameUI.transform) };
        ui.boosterUIContainer = Scene.Add("Boosters", ui.gameUI.transform).transform;
        // In the slot template, child 0 is the icon and child 1 the charge text; BoosterTest reads
        // them by index.
        ui.boosterUITemplate = Scene.Add("BoosterSlot", prefabs.transform);
        Scene.Add<Image>("Icon", ui.boosterUITemplate.transform);
        Scene.Add<Text>("Charge", ui.boosterUITemplate.transform);
        ui.levelTypeChangeUIController = Scene.Add<LevelTypeChangeUIController>("LevelType", ui.transform);
        ui.levelTypeChangeUIController.levelTypeText = Scene.Add<Text>("LevelTypeText", ui.levelTypeChangeUIController.transform);

        // The same announcer is stored both on the scene and on UIManager.
        announcer = ui.announcer = Scene.Add<RewardAnnouncer>("Reward", ui.transform);
        // The background Image sits on the announcer's own object; BoosterTest checks its color.
        announcer.backgroundImage = announcer.gameObject.AddComponent<Image>();
        announcer.announcementText = Scene.Add<Text>("Announcement", announcer.transform);
        announcer.chargeText = Scene.Add<Text>("Charge", announcer.transform);
        announcer.confirmText = Scene.Add<Text>("Confirm", announcer.transform);
        announcer.iconImage = Scene.Add<Image>("Icon", announcer.transform);
        UIConfettiController confetti = Scene.Add<UIConfettiController>("Confetti", prefabs.transform);
        confetti.template = Scene.Add<Image>("Piece", prefabs.transform).gameObject;
        confetti.sprites = new[] { Scene.Asset<Sprite>("star"), Scene.Asset<Sprite>("dot") };
        confetti.colors = new[] { new Color(1f, 0f, 0f), new Color(0f, 0f, 1f) };
        confetti.maxConfetti = 5;
        confetti.movementRange = 100f;
        confetti.minScale = 0.5f;
        confetti.maxScale = 1f;
        confetti.rotationSpeedMax = 90f;
        confetti.animationTime = 1f;
        confetti.fadeOutProgressThreshold = 0.6f;
        announcer.confetti = confetti.gameObject;

        boosters = Scene.Add("Boosters", root.transform, typeof(AchievementPools), typeof(BoosterController)).GetComponent<BoosterController>();
        combo = Scene.Add<ComboController>("Combo", root.transform);
        // Three bars (red, green, blue) in the order comboProgressUIBars indexes them. Bar places
        // them under combo, so combo must be set first.
        combo.comboProgressUIBars = new[] { Bar(new Color(1f, 0f, 0f)), Bar(new Color(0f, 1f, 0f)), Bar(new Color(0f, 0f, 1f)) };
        combo.comboText = Scene.Add<Text>("ComboText", combo.transform);

        sound = Scene.Add("Sound", root.transform, typeof(AudioSource), typeof(SoundPlayer)).GetComponent<SoundPlayer>();
        sound.soundToggle = Scene.Add<Toggle>("SoundToggle", sound.transform);
        sound.reward = Scene.Asset<AudioClip>("reward");
        sound.timer = Scene.Asset<AudioClip>("timer");
        sound.comboBarLevels = new[] { Scene.Asset<AudioClip>("combo-1"), Scene.Asset<AudioClip>("combo-2") };
    }

    static Text Number(string name, Transform parent)
    {
        Text text = Scene.Add<Text>(name, parent);
        text.text = "0";
        return text;
    }

    /// <summary>
    /// An instance method because it places the bar under combo; each bar starts empty.
    /// </summary>
    Image Bar(Color color)
    {
        Image bar = Scene.Add<Image>("Bar", combo.transform);
        bar.color = color;
        bar.fillAmount = 0f;
        return bar;
    }

    /// <summary>
    /// Activates the scene and runs its first frame, so every Start has run.
    /// </summary>
    public GameScene Start()
    {
        root.SetActive(true);
        EngineHost.RunFrame();
        return this;
    }
}
