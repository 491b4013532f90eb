/*
 * Persists the chosen language as one Lang element. GlobalDataMgr loads and saves it right after
 * the progress, and hands it to Localization only when it is not empty.
 */
namespace Common
{
    /// <summary>
    /// The language the player chose; empty until one is chosen.
    /// </summary>
    internal class LanguageStore : IXmlPersistable
    {
        private string mLanguage = string.Empty;

        internal string GetData()
        {
            return mLanguage;
        }

        internal void SetData(string a_language)
        {
            mLanguage = a_language;
        }

        public void Load(TinyXmlReader reader)
        {
            reader.ReadString("Lang", out mLanguage);
        }

        public void Save(TinyXmlWriter writer)
        {
            writer.WriteElement("Lang", mLanguage);
        }
    }
}
