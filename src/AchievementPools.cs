/*
 * Loads one booster reward table per pool type from JSON resources and tells which boosters a pool
 * can grant and with how much charge. Start fills the pools dictionary once. Callers then use the
 * same pool for GetRandomBoosterType and GetBoosterCharge, so the chosen type always comes with a
 * positive charge.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public class AchievementPools : MonoBehaviour
{
    /// <summary>
    /// The names double as resource file names under AchievementPoolData, and their declaration
    /// order must match the integer casts in Start.
    /// </summary>
    public enum AchievementPoolType { Low, Medium, High, CaptainNook }

    /// <summary>
    /// Each int is the charge this pool grants for that booster type, and zero or less means the
    /// pool never offers it. JsonUtility fills the fields by name, so keys missing from the JSON
    /// stay 0.
    /// </summary>
    public class AchievementPool
    {
        public int Life;
        public int Luck;
        public int Timestop;
        public int LessOptions;
        public int NookedUp;
        public int Points;
        public int Shield;

        public List<Booster.BoosterType> ValidBoosterTypes()
        {
            // A new list is built on each call; e.g. Life 1, Shield 2 and the rest 0 give [Life,
            // Shield].
            List<Booster.BoosterType> types = new List<Booster.BoosterType>();
            if (Life > 0) types.Add(Booster.BoosterType.Life);
            if (Luck > 0) types.Add(Booster.BoosterType.Luck);
            if (Timestop > 0) types.Add(Booster.BoosterType.Timestop);
            if (LessOptions > 0) types.Add(Booster.BoosterType.LessOptions);
            if (NookedUp > 0) types.Add(Booster.BoosterType.NookedUp);
            if (Points > 0) types.Add(Booster.BoosterType.Points);
            if (Shield > 0) types.Add(Booster.BoosterType.Shield);
            return types;
        }

        public Booster.BoosterType GetRandomBoosterType()
        {
            List<Booster.BoosterType> types = ValidBoosterTypes();
            // The int overload of Range excludes the upper bound, so the index is in range. The
            // pool needs at least one positive field, or the list is empty.
            return types[Random.Range(0, types.Count)];
        }

        public int GetBoosterCharge(Booster.BoosterType boosterType)
        {
            // A type without a case returns 0.
            int charge = 0;
            switch(boosterType)
            {
                case Booster.BoosterType.Life:
                    charge = Life;
                    break;
                case Booster.BoosterType.Luck:
                    charge = Luck;
                    break;
                case Booster.BoosterType.Timestop:
                    charge = Timestop;
                    break;
                case Booster.BoosterType.LessOptions:
                    charge = LessOptions;
                    break;
                case Booster.BoosterType.NookedUp:
                    charge = NookedUp;
                    break;
                case Booster.BoosterType.Points:
                    charge = Points;
                    break;
                case Booster.BoosterType.Shield:
                    charge = Shield;
                    break;
            }
            return charge;
        }
    }

    public Dictionary<AchievementPoolType, AchievementPool> pools;

    void Start()
    {
        pools = new Dictionary<AchievementPoolType, AchievementPool>();
        string[] files = System.Enum.GetNames(typeof(AchievementPoolType));
        for (int i = 0; i < files.Length; i++)
        {
            // Every enum name needs a matching text asset, since assetData.text is read straight
            // away.
            TextAsset assetData = Resources.Load(Path.Combine("AchievementPoolData", files[i])) as TextAsset;
            // Casting i back to the enum works because GetNames returns names in value order and
            // the values default to 0 to 3.
            pools.Add((AchievementPoolType) i, JsonUtility.FromJson<AchievementPool>(assetData.text));
        }
    }
}
