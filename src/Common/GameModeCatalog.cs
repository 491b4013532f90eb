/*
 * Static constructor fills inherited ContextSettings fields once per type: GameModes gets five
 * mode names, and awq gets a list holding only PoolGameMode.
 */
using System.Collections.Generic;

namespace Common
{
    internal class GameModeCatalog : ContextSettings
    {
        public GameModeCatalog()
        {
        }

        static GameModeCatalog()
        {
            GameModes = new string[] { "MenuGameMode", "PoolGameMode", "FootGameMode", "RunGameMode", "SkiGameMode" };
            List<string> modes = new List<string>();
            modes.Add("PoolGameMode");
            awq = modes;
        }
    }
}
