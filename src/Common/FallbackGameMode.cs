/*
 * Empty subclass of ContextSettings that only adds a parameterless constructor.
 */
namespace Common
{
    internal class FallbackGameMode : ContextSettings
    {
        public FallbackGameMode()
        {
        }
    }
}
