using System.Collections.Generic;
using System.Globalization;

namespace Common
{
    /// <summary>
    /// The best result of a game mode: a race keeps its best time and the place of that race, the
    /// football game its best score and its rank. ScoreDatas, under MenuKey, holds the best score, or
    /// the race's place; the menu shows that score, or the race's time, with the medal of the place.
    /// </summary>
    internal class GameModeRecord : IXmlPersistable
    {
        internal const string MenuKey = "MSMenuGameMode";

        private static readonly string[] Medals = { "MotionSport_hud_trophee_or", "MotionSport_hud_trophee_argent", "MotionSport_hud_trophee_bronze" };

        internal string time = string.Empty;
        internal int place;
        internal Dictionary<string, int> ScoreDatas = new Dictionary<string, int>();

        internal GameModeRecord()
        {
        }

        internal GameModeRecord(string a_time, int a_place)
        {
            time = a_time;
            place = a_place;
            ScoreDatas[MenuKey] = a_place;
        }

        internal int Best
        {
            get
            {
                int best;
                ScoreDatas.TryGetValue(MenuKey, out best);
                return best;
            }
        }

        internal void SetBestScore(int a_score, int a_rank)
        {
            ScoreDatas[MenuKey] = a_score;
            place = a_rank;
        }

        internal string GetHighAchievementSpriteName()
        {
            return (place >= 1 && place <= Medals.Length) ? Medals[place - 1] : "MotionSport_hud_trophee_chocolat";
        }

        internal string GetHighAchievementText()
        {
            return Stringify();
        }

        internal string Stringify()
        {
            return time == string.Empty ? "--" : StringifyTime(float.Parse(time, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Seconds and hundredths, truncated: 12.345 gives 12" 34.
        /// </summary>
        internal static string StringifyTime(float a_time)
        {
            return (int)a_time + "\" " + ((int)((a_time - (int)a_time) * 100)).ToString("00");
        }

        public void Load(TinyXmlReader reader)
        {
            int count;
            reader.ReadString("Tm", out time);
            reader.ReadInt("Pl", out place);
            reader.ReadInt("Sc", out count);
            ScoreDatas.Clear();
            for (int i = 0; i < count; i++)
            {
                string key;
                int value;
                reader.ReadString("Key", out key);
                reader.ReadInt("Val", out value);
                ScoreDatas[key] = value;
            }
        }

        public void Save(TinyXmlWriter writer)
        {
            writer.WriteElement("Tm", time);
            writer.WriteElement("Pl", place);
            writer.WriteElement("Sc", ScoreDatas.Count);
            foreach (KeyValuePair<string, int> score in ScoreDatas)
            {
                writer.WriteElement("Key", score.Key);
                writer.WriteElement("Val", score.Value);
            }
        }
    }
}
