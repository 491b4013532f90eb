using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the behaviours that a loaded level waits for: IsReady holds once every live one has started.
/// </summary>
public class BKMonoBehaviour : MonoBehaviour
{
    private static readonly List<BKMonoBehaviour> sInstances = new List<BKMonoBehaviour>();

    private bool mStarted;

    public static bool IsReady
    {
        get
        {
            sInstances.RemoveAll(i => !i);
            return sInstances.TrueForAll(i => i.mStarted);
        }
    }

    protected virtual void Awake()
    {
        sInstances.Add(this);
    }

    protected virtual void Start()
    {
        mStarted = true;
    }
}
