using System.IO;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// The saved data: the progress and the language, read from the save file at start and written back
    /// on each synchronisation, compressed.
    /// </summary>
    internal class GlobalDataMgr
    {
        private GameModeProgress mProgress;
        private readonly LanguageStore mLanguageStore = new LanguageStore();

        private static string SavePath
        {
            get { return Path.Combine(Application.persistentDataPath, "save.dat"); }
        }

        internal GameModeProgress GetGameModeProgress()
        {
            if (mProgress == null)
            {
                mProgress = new GameModeProgress();
            }
            return mProgress;
        }

        internal LanguageStore GetLanguageStore()
        {
            return mLanguageStore;
        }

        /// <summary>
        /// Reads the save when there is one, and applies its language.
        /// </summary>
        internal void Load()
        {
            if (!File.Exists(SavePath))
            {
                return;
            }
            TinyXmlReader reader = new TinyXmlReader(SavePath, false);
            if (reader.MatchTag("Save"))
            {
                GetGameModeProgress().Load(reader);
                mLanguageStore.Load(reader);
            }
            if (mLanguageStore.GetData() != string.Empty)
            {
                Localization.instance.currentLanguage = mLanguageStore.GetData();
            }
        }

        internal void SynchronizeSaveData()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            TinyXmlWriter writer = new TinyXmlWriter(SavePath, false);
            writer.WriteOpenTag("Save");
            GetGameModeProgress().Save(writer);
            mLanguageStore.Save(writer);
            writer.WriteCloseTag("Save");
            writer.SaveToFile(true);
        }
    }
}
