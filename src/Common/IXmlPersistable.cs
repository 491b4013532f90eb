/*
 * Contract for objects that load from TinyXmlReader and save to TinyXmlWriter.
 */
namespace Common
{
    internal interface IXmlPersistable
    {
        void Load(TinyXmlReader reader);
        void Save(TinyXmlWriter writer);
    }
}
