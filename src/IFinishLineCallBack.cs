/*
 * Callback given the GameObject that triggered a finish line; returns an int.
 */
using UnityEngine;

public interface IFinishLineCallBack
{
    int NotifyFinishLineTriggered(GameObject other);
}
