using UnityEngine;

namespace Common
{
    /// <summary>
    /// Switches game modes: leaves the current one, loads the queued mode's level through the loading
    /// screen, and enters the level's GameMode once the loading screen is ready.
    /// </summary>
    internal class GameModeMgr
    {
        private GameMode mCurrentGameMode;
        private string mCurrentGameModeName = string.Empty;
        private bool mLoading;
        private bool mLoadStarted;

        internal bool bFirstTimeLaunchGame = true;

        internal void QueueGameMode(string a_gameModeName)
        {
            if (mCurrentGameMode)
            {
                mCurrentGameMode.OnExit();
            }
            mCurrentGameMode = null;
            mCurrentGameModeName = a_gameModeName;
            mLoading = true;
            mLoadStarted = false;
            LoadingMgr.LoadLevel(a_gameModeName, null);
        }

        internal void Update()
        {
            if (!mLoading)
            {
                return;
            }
            mLoadStarted |= LoadingMgr.IsLoadingInProgress;
            if (mLoadStarted && LoadingMgr.IsReady)
            {
                mLoading = false;
                mCurrentGameMode = (GameMode)Object.FindObjectOfType(typeof(GameMode));
                if (mCurrentGameMode)
                {
                    mCurrentGameMode.OnEnter();
                }
            }
        }

        internal string GetCurrentGameModeName()
        {
            return mCurrentGameModeName;
        }

        internal string GetDefaultGameModeName()
        {
            return ContextSettings.GameModes[0];
        }

        internal string[] GetLaunchableGameMode()
        {
            return ContextSettings.GameModes;
        }

        /// <summary>
        /// The current game mode as T, or null when it is of another kind.
        /// </summary>
        internal T ActiveUIRoot<T>() where T : GameMode
        {
            return mCurrentGameMode as T;
        }
    }
}
