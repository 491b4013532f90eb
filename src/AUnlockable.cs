/*
 * Abstract Unity component whose subclasses implement ApplyUnlock; unlockEnabled starts true.
 */
using UnityEngine;
public abstract class AUnlockable : MonoBehaviour
{
    internal abstract void ApplyUnlock();
    internal bool unlockEnabled = true;
}
