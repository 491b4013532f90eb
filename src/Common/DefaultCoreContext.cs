/*
 * A game context whose constructor creates a GameModeCatalog and keeps it as its settings.
 */
using UnityEngine;

namespace Common
{
    class DefaultCoreContext : GameContext
    {
        private ContextSettings mSettings;

        public DefaultCoreContext()
        {
            mSettings = new GameModeCatalog();
        }
    }
}
