namespace Common
{
    /// <summary>
    /// What is kept of one game mode: its best result, and its last attempt with the cooldown that
    /// follows it.
    /// </summary>
    internal class GameModeBuyData : IXmlPersistable
    {
        internal GameModeRecord lBuyData = new GameModeRecord();
        internal bool HasAttempt;
        internal SerializableDateTime LastAttempt = new SerializableDateTime();
        internal SerializableTimeSpan Cooldown = new SerializableTimeSpan();

        public void Load(TinyXmlReader reader)
        {
            reader.ReadBool("At", out HasAttempt);
            LastAttempt.Load(reader);
            Cooldown.Load(reader);
            lBuyData.Load(reader);
        }

        public void Save(TinyXmlWriter writer)
        {
            writer.WriteElement("At", HasAttempt);
            LastAttempt.Save(writer);
            Cooldown.Save(writer);
            lBuyData.Save(writer);
        }
    }
}
