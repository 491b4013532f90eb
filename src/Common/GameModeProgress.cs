/*
 * Keeps the purchase flag, the terms acceptance and one GameModeBuyData per mode name, starting
 * with an empty entry for each name in ContextSettings.GameModes. Without the purchase, a mode
 * opens only if ContextSettings.awq lists it and the cooldown that AddAttempt started has run out,
 * as measured by GetTimeUntilUnlockGameMode. Load reads elements in exactly the order Save writes
 * them, so any change to one must be mirrored in the other.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// The player's progress: whether the full game was bought, the terms accepted, and each game mode's
    /// data. Without the purchase, only the free modes open, and each stays locked for its cooldown after
    /// an attempt.
    /// </summary>
    internal class GameModeProgress : IXmlPersistable
    {
        private bool mBought;
        private bool mTermsAccepted;

        internal Dictionary<string, GameModeBuyData> BuyDataMap = new Dictionary<string, GameModeBuyData>();

        internal GameModeProgress()
        {
            foreach (string mode in ContextSettings.GameModes)
            {
                BuyDataMap[mode] = new GameModeBuyData();
            }
        }

        internal bool IsUnlock()
        {
            return mBought;
        }

        internal bool IsUnlock(string a_gameMode)
        {
            return mBought || (ContextSettings.awq.Contains(a_gameMode) && GetTimeUntilUnlockGameMode(a_gameMode) == TimeSpan.Zero);
        }

        internal TimeSpan GetTimeUntilUnlockGameMode(string a_gameMode)
        {
            GameModeBuyData data;
            // A mode missing from the map, or never attempted, has no wait.
            if (!BuyDataMap.TryGetValue(a_gameMode, out data) || !data.HasAttempt)
            {
                return TimeSpan.Zero;
            }
            // Example: an attempt at 10:00 with a 15-minute cooldown, checked at 10:05, leaves 10
            // minutes. From 10:15 on, the result is negative and is clamped to zero.
            TimeSpan left = SerializableDateTime.ToDateTime(data.LastAttempt) + SerializableTimeSpan.ToTimeSpan(data.Cooldown) - DateTime.Now;
            return left > TimeSpan.Zero ? left : TimeSpan.Zero;
        }

        internal bool HasGameMode(string a_gameMode)
        {
            return BuyDataMap.ContainsKey(a_gameMode);
        }

        /// <summary>
        /// Records an attempt now: the mode then waits the given hours, minutes and seconds plus the cooldown, in seconds.
        /// </summary>
        internal void AddAttempt(string a_gameMode, double a_hours, double a_minutes, double a_seconds, float a_cooldown)
        {
            // The Dictionary indexer throws for a mode that is not in the map; HasGameMode can
            // check this first.
            GameModeBuyData data = BuyDataMap[a_gameMode];
            data.HasAttempt = true;
            data.LastAttempt.SetDate(DateTime.Now);
            // The cooldown seconds are added to a_seconds. Example: 0, 0, 0 with a cooldown of 900
            // gives a 15-minute wait.
            data.Cooldown.SetTime(TimeSpan.FromHours(a_hours) + TimeSpan.FromMinutes(a_minutes) + TimeSpan.FromSeconds(a_seconds + a_cooldown));
        }

        internal bool AreTermsAccepted()
        {
            return mTermsAccepted;
        }

        internal void SetBought()
        {
            mBought = true;
        }

        public void Load(TinyXmlReader reader)
        {
            int count;
            reader.ReadBool("Bg", out mBought);
            reader.ReadBool("Tc", out mTermsAccepted);
            reader.ReadInt("Nm", out count);
            // Saved entries overwrite the constructor's defaults, and modes absent from the save
            // keep their empty data.
            for (int i = 0; i < count; i++)
            {
                string mode;
                reader.ReadString("Md", out mode);
                GameModeBuyData data = new GameModeBuyData();
                data.Load(reader);
                BuyDataMap[mode] = data;
            }
        }

        public void Save(TinyXmlWriter writer)
        {
            writer.WriteElement("Bg", mBought);
            writer.WriteElement("Tc", mTermsAccepted);
            // The count comes first so that Load knows how many Md names, each followed by its
            // data, come next.
            writer.WriteElement("Nm", BuyDataMap.Count);
            foreach (KeyValuePair<string, GameModeBuyData> mode in BuyDataMap)
            {
                writer.WriteElement("Md", mode.Key);
                mode.Value.Save(writer);
            }
        }
    }
}
