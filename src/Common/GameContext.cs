using System;

namespace Common
{
    /// <summary>
    /// The game's services: the game modes, the saved data, the sounds and the store.
    /// </summary>
    internal abstract class GameContext
    {
        internal const string FullGameProductId = "FullGame";

        private readonly GameModeMgr mGameModeMgr = new GameModeMgr();
        private readonly GlobalDataMgr mGlobalDataMgr = new GlobalDataMgr();
        private readonly SoundManager mSoundManager = new SoundManager();

        internal StoreBridge Store = new StoreBridge(new string[] { FullGameProductId });

        internal GameModeMgr GameModeMgr { get { return mGameModeMgr; } }

        internal GlobalDataMgr GlobalDataMgr { get { return mGlobalDataMgr; } }

        internal SoundManager SoundManager { get { return mSoundManager; } }

        internal void Start()
        {
            mGlobalDataMgr.Load();
            Store.Initialize();
        }

        internal void Update()
        {
            mGameModeMgr.Update();
        }

        /// <summary>
        /// Buys the full game: a paid purchase unlocks it and saves before onBought; otherwise onFailed.
        /// </summary>
        internal void BuyFullGame(Action onBought, Action onFailed)
        {
            Store.onPurchaseSuccess = productId =>
            {
                mGlobalDataMgr.GetGameModeProgress().SetBought();
                mGlobalDataMgr.SynchronizeSaveData();
                onBought();
            };
            Store.onPurchaseFailed = productId => onFailed();
            Store.HandlePurchase(FullGameProductId);
        }
    }
}
