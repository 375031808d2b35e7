/*
 * Keeps one Booster per type and tracks which ones are active. InitBoosters must run first because
 * it creates both lists. Activation raises a booster's charge, adds it to activeBoosters and
 * raises OnBoosterChange. ChargeDown spends charge and refreshes the UI through UIManager. Random
 * rewards come from the AchievementPools component on the same object.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BoosterController : MonoBehaviour
{
    public delegate void BoosterEventHandler(List<Booster> boosters);
    /// <summary>
    /// The event is static and hands subscribers the activeBoosters list itself.
    /// </summary>
    public static event BoosterEventHandler OnBoosterChange;

    private List<Booster> boosters;
    /// <summary>
    /// Holds active boosters in activation order, and the Contains checks keep each one in it only
    /// once.
    /// </summary>
    public List<Booster> activeBoosters;
    private AchievementPools achievementPools;

    void Awake()
    {
        achievementPools = GetComponent<AchievementPools>();
    }

    public void InitBoosters()
    {
        boosters = new List<Booster>();
        activeBoosters = new List<Booster>();
        foreach (Booster.BoosterType type in System.Enum.GetValues(typeof(Booster.BoosterType)))
        {
            CreateBooster(type);
        }
    }

    public bool ContainsBooster(Booster.BoosterType type)
    {
        return boosters.Exists(b => b.type == type);
    }

    public void CreateBooster(Booster.BoosterType type)
    {
        // One booster per type: a second call for the same type does nothing, even with a
        // different charge.
        if (ContainsBooster(type) == false)
        {
            Booster b = new Booster(type);
            boosters.Add(b);
        }
    }

    public void CreateBooster(Booster.BoosterType type, int charge)
    {
        if (ContainsBooster(type) == false)
        {
            Booster b = new Booster(type, charge);
            boosters.Add(b);
        }
    }

    public void RemoveBooster(Booster.BoosterType type)
    {
        // Find gives null for an absent type, and Remove(null) then just returns false.
        boosters.Remove(boosters.Find(b => b.type == type));
    }

    public Booster GetBooster(Booster.BoosterType type)
    {
        return boosters.Find(b => b.type == type);
    }

    public List<Booster> GetInactiveBoosters()
    {
        return boosters.Where(b => !b.active).ToList();
    }

    public void ActivateRandomInactiveBooster()
    {
        List<Booster> inactiveBoosters = GetInactiveBoosters();
        // At least one booster must be inactive for this index to be valid.
        int randomIndex = Random.Range(0, inactiveBoosters.Count);
        ActivateBooster(inactiveBoosters[randomIndex]);
    }

    public void ActivateRandomBooster()
    {
        int randomIndex = Random.Range(0, boosters.Count);
        ActivateBooster(boosters[randomIndex]);
    }

    public void ActivateBooster(Booster b)
    {
        b.active = true;
        b.announced = false;
        // Life and NookedUp add 1, Timestop and Luck add 3, and LessOptions resets to 5 with a cap
        // of 7. Points and Shield reach default, which logs but still marks them active and
        // announces them with charge unchanged.
        switch (b.type)
        {
            case Booster.BoosterType.Life:
                b.charge += 1;
                b.chargeLastAdded = 1;
                break;
            case Booster.BoosterType.Timestop:
                b.charge += 3;
                b.chargeLastAdded = 3;
                break;
            case Booster.BoosterType.Luck:
                b.charge += 3;
                b.chargeLastAdded = 3;
                break;
            case Booster.BoosterType.LessOptions:
                b.maxCharge = 7;
                b.charge = 5;
                b.chargeLastAdded = 5;
                break;
            case Booster.BoosterType.NookedUp:
                b.charge += 1;
                b.chargeLastAdded = 1;
                break;
            default:
                Debug.Log("Booster not found.");
                break;
        }
        if (!activeBoosters.Contains(b))
        {
            activeBoosters.Add(b);
        }
        OnBoosterChange(activeBoosters);
    }

    public void ActivateBooster(Booster b, int charge, bool blockAnnouncement = false)
    {
        b.active = true;
        b.announced = false;
        // Life, Timestop and Luck add the charge, and the rest replace it: a Life booster at 2
        // given 3 ends at 5, while a Shield at 2 given 3 ends at 3.
        switch (b.type)
        {
            case Booster.BoosterType.Life:
                b.charge += charge;
                b.chargeLastAdded = charge;
                break;
            case Booster.BoosterType.Timestop:
                b.charge += charge;
                b.chargeLastAdded = charge;
                break;
            case Booster.BoosterType.Luck:
                b.charge += charge;
                b.chargeLastAdded = charge;
                break;
            case Booster.BoosterType.LessOptions:
                b.maxCharge = 7;
                b.charge = charge;
                b.chargeLastAdded = charge;
                break;
            case Booster.BoosterType.NookedUp:
                b.charge = charge;
                b.chargeLastAdded = charge;
                break;
            case Booster.BoosterType.Points:
                b.charge = charge;
                b.chargeLastAdded = charge;
                break;
            case Booster.BoosterType.Shield:
                b.charge = charge;
                b.chargeLastAdded = charge;
                break;
            default:
                Debug.Log("Booster not found.");
                break;
        }

        if (!activeBoosters.Contains(b))
        {
            activeBoosters.Add(b);
        }

        // The booster is active either way; blockAnnouncement only skips the event.
        if (!blockAnnouncement)
        {
            OnBoosterChange(activeBoosters);
        }
    }

    public void ChargeDown(Booster b, int amount)
    {
        b.charge -= amount;
        // Charge may fall below zero, and any value of 0 or less deactivates. The UI refresh comes
        // after removal, so a spent booster is no longer in the list it gets.
        if (b.charge <= 0)
        {
            DeactivateBooster(b);
        }
        UIManager.Instance.UpdateBoosterUI(activeBoosters);
    }

    public void ActivateRandomBoosterOfPool(AchievementPools.AchievementPoolType poolType)
    {
        // The pool picks only types it grants a positive charge, and the booster gets that same
        // charge; GetBooster finds it only after InitBoosters.
        Booster.BoosterType type = achievementPools.pools[poolType].GetRandomBoosterType();
        Booster b = GetBooster(type);
        ActivateBooster(b, achievementPools.pools[poolType].GetBoosterCharge(type));
    }

    public void DeactivateBooster(Booster b)
    {
        b.active = false;
        activeBoosters.Remove(b);
    }
}
