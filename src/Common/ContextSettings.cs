using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// The game's settings: every game mode (the default one first) and the free ones (awq).
    /// </summary>
    internal class ContextSettings
    {
        internal static string[] GameModes = new string[0];
        internal static List<string> awq = new List<string>();
    }
}
