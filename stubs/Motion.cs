// Stand-in for the motion camera device and its tracking library: the body activity, the
// out-of-bounds event and the motion sequences are fed by the host in place of a camera.
using System;
using UnityEngine;

public static class MotionSkeleton
{
    /// <summary>Host side: the body activity that the camera would measure, from 0 (still) up.</summary>
    public static float activity;
    public static bool paused;
    public static int permissionRequests;

    public static float getGlobalActivity() { return paused ? 0f : activity; }

    public static void TriggerCameraPermission()
    {
        permissionRequests++;
        Console.WriteLine("[camera] permission asked");
    }

    public static void OnApplicationPause(bool pause) { paused = pause; }
}

public static class MotionTracker
{
    public enum EOutOfBoundType { Idle, Left }

    public delegate void OutOfBoundsHandler(EOutOfBoundType type);

    public static event OutOfBoundsHandler OnOutOfBoundsHandler;

    /// <summary>Host side: the player left the camera's field in the given way.</summary>
    public static void Raise(EOutOfBoundType type) { OnOutOfBoundsHandler?.Invoke(type); }
}

/// <summary>A gesture sequence recognised by the tracking library; the host signals it as done.</summary>
public class MotionSequence : MonoBehaviour
{
    public event Action sequenceDone;
    public bool isDone;

    public void Reset(bool restart) { isDone = false; }

    /// <summary>Host side: the player completed the sequence.</summary>
    public void Signal()
    {
        isDone = true;
        sequenceDone?.Invoke();
    }
}
