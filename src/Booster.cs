/*
 * Holds one booster's state: its type, whether it is active, its charge and the texts shown for
 * it. BoosterController creates and changes these objects, and the class only sets starting
 * values.
 */
using System.Collections.Generic;
using UnityEngine;

public class Booster
{

    /// <summary>
    /// InitBoosters creates boosters in this value order.
    /// </summary>
    public enum BoosterType { Life, Timestop, Luck, LessOptions, NookedUp, Points, Shield}
    public BoosterType type;
    public bool active;
    public int charge;
    public int chargeLastAdded;
    public int maxCharge;
    public bool used;
    public string achievementName;
    public string confirmText;
    public bool announced;

    /// <summary>
    /// Every type has an entry here and in confirmTexts, so the constructors' lookups succeed; a
    /// new type needs entries in both.
    /// </summary>
    public Dictionary<BoosterType, string> achievementTexts = new Dictionary<BoosterType, string>{
        { BoosterType.Life, "Life up!" },
        { BoosterType.Luck, "Lucky you!" },
        { BoosterType.Timestop, "Time is\non your side!" },
        { BoosterType.LessOptions, "Hints!" },
        { BoosterType.NookedUp, "Nooked up!" },
        { BoosterType.Points, "Points up!" },
        { BoosterType.Shield, "You're protected!" }
    };

    public Dictionary<BoosterType, string> confirmTexts = new Dictionary<BoosterType, string>
    {
        { BoosterType.Life, "Tap to get a life"},
        { BoosterType.Luck, "Tap to get lucky"},
        { BoosterType.Timestop, "Tap to take time"},
        { BoosterType.LessOptions, "Tap to get hints"},
        { BoosterType.NookedUp, "Tap to gain power points"},
        { BoosterType.Points, "Tap to get points"},
        { BoosterType.Shield, "Tap to shield up" }
    };

    public Booster(BoosterType Type, int Charge)
    {
        type = Type;
        active = false;
        charge = Charge;
        achievementName = achievementTexts[Type];
        confirmText = confirmTexts[Type];
        used = false;
    }

    /// <summary>
    /// Leaves charge, maxCharge and chargeLastAdded at 0 until activation sets them.
    /// </summary>
    public Booster(BoosterType Type)
    {
        type = Type;
        active = false;
        used = false;
        achievementName = achievementTexts[Type];
        confirmText = confirmTexts[Type];
    }

}
