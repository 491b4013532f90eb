namespace Common
{
    /// <summary>
    /// Gives the one instance of a service. The game's context is created on first use.
    /// </summary>
    internal static class ServiceLocator<T> where T : class
    {
        private static T mInstance;

        internal static T Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new DefaultCoreContext() as T;
                }
                return mInstance;
            }
        }
    }
}
