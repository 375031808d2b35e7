/*
 * Tests how boosters are granted, charged, announced and shown in the booster bar, all on a
 * GameScene. The first test follows a pool reward through the announcer and its confetti. It then
 * covers direct activations with and without sound, and removing and re-creating a booster. The
 * second test checks the slot layout and that draining a booster removes its slot. Reward sounds
 * are counted in the captured Output.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BoosterTest : SceneTest
{
    /// <summary>
    /// The expected big announcer icon for each booster type. GameScene names each sprite asset
    /// after its UIManager field, so these names match those fields.
    /// </summary>
    static readonly Dictionary<Booster.BoosterType, string> bigSprites = new Dictionary<Booster.BoosterType, string>
    {
        { Booster.BoosterType.Life, "lifeSpriteBig" }, { Booster.BoosterType.Luck, "luckSpriteBig" }, { Booster.BoosterType.Timestop, "timeSpriteBig" },
        { Booster.BoosterType.LessOptions, "lessOptionsSpriteBig" }, { Booster.BoosterType.NookedUp, "nookedSpriteBig" },
        { Booster.BoosterType.Points, "pointsSpriteBig" }, { Booster.BoosterType.Shield, "shieldSpriteBig" }
    };

    int RewardSounds
    {
        get { return Regex.Matches(Output, "sound: reward").Count; }
    }

    [Fact]
    public void PoolRewardIsAnnouncedOnce()
    {
        GameScene s = new GameScene().Start();
        BoosterController boosters = s.boosters;
        boosters.InitBoosters();

        boosters.ActivateRandomBoosterOfPool(AchievementPools.AchievementPoolType.High);
        // Single also asserts that the pool granted exactly one booster.
        Booster b = boosters.activeBoosters.Single();
        int charge = boosters.GetComponent<AchievementPools>().pools[AchievementPools.AchievementPoolType.High].GetBoosterCharge(b.type);
        Assert.True(charge > 0);
        Assert.Equal(charge, b.charge);
        // The announcer shows the granted booster's name, a +charge line, the confirm text, the
        // big icon and a red background, and plays one reward sound.
        Assert.Equal(b.achievementName, s.announcer.announcementText.text);
        Assert.Equal("+" + charge, s.announcer.chargeText.text);
        Assert.Equal(b.confirmText, s.announcer.confirmText.text);
        Assert.Equal(bigSprites[b.type], s.announcer.iconImage.sprite.name);
        Assert.Equal(new Color(1f, 0f, 0f), s.announcer.backgroundImage.color);
        Assert.True(s.announcer.gameObject.activeSelf);
        Assert.Equal(1, RewardSounds);

        // The confetti sits under the announcement text. GameScene's prefab makes 5 pieces that
        // animate for 1 s, so after 1.1 s the confetti has removed itself.
        Transform confetti = s.announcer.announcementText.transform.GetChild(0);
        EngineHost.RunFrame();
        Assert.Equal(5, confetti.childCount);
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(0, s.announcer.announcementText.transform.childCount);

        Booster luck = boosters.GetBooster(Booster.BoosterType.Luck);
        Booster shield = boosters.GetBooster(Booster.BoosterType.Shield);
        Booster hints = boosters.GetBooster(Booster.BoosterType.LessOptions);
        luck.charge = 2;
        shield.charge = 2;
        boosters.ActivateBooster(luck, 3);
        boosters.ActivateBooster(shield, 3);
        boosters.ActivateBooster(hints, 4);
        // Trace: luck goes 2 + 3 = 5, adding to its charge; shield ends at 3 rather than 5;
        // LessOptions gets 4 with a maxCharge of 7. Each call plays a reward sound, so the count
        // is 1 + 3 = 4.
        Assert.Equal(new[] { 5, 3, 4, 7 }, new[] { luck.charge, shield.charge, hints.charge, hints.maxCharge });
        Assert.Equal(4, RewardSounds);

        int before = RewardSounds;
        // The third argument, true, activates silently: the charge still rises 5 + 1 = 6, but no
        // reward sound is logged.
        boosters.ActivateBooster(luck, 1, true);
        Assert.True(luck.active);
        Assert.Equal(6, luck.charge);
        Assert.Equal(before, RewardSounds);
        // Without an amount, the announcer shows +3. Luck is still listed only once in
        // activeBoosters even though it has been activated three times.
        boosters.ActivateBooster(luck);
        Assert.Equal("+3", s.announcer.chargeText.text);
        Assert.Single(boosters.activeBoosters, luck);

        boosters.RemoveBooster(Booster.BoosterType.Life);
        Assert.Null(boosters.GetBooster(Booster.BoosterType.Life));
        boosters.CreateBooster(Booster.BoosterType.Life, 4);
        Assert.Equal(4, boosters.GetBooster(Booster.BoosterType.Life).charge);
        // One random inactive booster moves to the active list, so each count shifts by one.
        int inactive = boosters.GetInactiveBoosters().Count, active = boosters.activeBoosters.Count;
        boosters.ActivateRandomInactiveBooster();
        Assert.Equal(inactive - 1, boosters.GetInactiveBoosters().Count);
        Assert.Equal(active + 1, boosters.activeBoosters.Count);
    }

    [Fact]
    public void BoosterBarLaysOutActiveBoosters()
    {
        GameScene s = new GameScene().Start();
        s.game.NewGame();
        BoosterController boosters = s.boosters;
        boosters.InitBoosters();
        Booster.BoosterType[] types = { Booster.BoosterType.Life, Booster.BoosterType.Luck, Booster.BoosterType.Points, Booster.BoosterType.Shield, Booster.BoosterType.Timestop };
        // All five get charge 2 silently, so no announcement runs during the layout checks.
        foreach (Booster.BoosterType t in types) boosters.ActivateBooster(boosters.GetBooster(t), 2, true);
        int updates = 0;
        // The handler counts bar refreshes. The event is static, so only refreshes after this
        // subscription are counted.
        UIManager.OnBoosterUIUpdate += () => updates++;

        s.ui.UpdateBoosterUI(boosters.activeBoosters);
        Transform bar = s.ui.boosterUIContainer;
        // Four slots for five active boosters: x 0, 90 and 270 in the first row, and the fourth 80
        // below at x 0. In each slot, child 0 is the icon and child 1 the charge text.
        Assert.Equal(4, bar.childCount);
        Assert.Equal(new[] { new Vector3(0, 0, 0), new Vector3(90, 0, 0), new Vector3(270, 0, 0), new Vector3(0, -80, 0) }, Enumerable.Range(0, 4).Select(i => bar.GetChild(i).localPosition));
        Assert.Equal("lifeSprite", bar.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("2", bar.GetChild(0).GetChild(1).GetComponent<UnityEngine.UI.Text>().text);

        // Draining shield's 2 charge deactivates it. After the frame the bar has three slots, and
        // the third still sits at 270.
        boosters.ChargeDown(boosters.GetBooster(Booster.BoosterType.Shield), 2);
        EngineHost.RunFrame();
        Assert.False(boosters.GetBooster(Booster.BoosterType.Shield).active);
        Assert.Equal(3, bar.childCount);
        Assert.Equal(new Vector3(270, 0, 0), bar.GetChild(2).localPosition);
        // One refresh comes from the explicit call and one from the drain.
        Assert.Equal(2, updates);
    }
}
