using System;

public static class NullSafeExtensions
{
    /// <summary>
    /// Runs the action on the object when there is one.
    /// </summary>
    public static void NullSafe<T>(this T a_object, Action<T> a_action) where T : class
    {
        if (a_object != null)
        {
            a_action(a_object);
        }
    }
}
