using UnityEngine;

/// <summary>
/// An AI runner of the hurdles race.
/// </summary>
public class RunAIHurdleMotor : MonoBehaviour
{
    /// <summary>
    /// What a hurdle did to the runner.
    /// </summary>
    public enum HurdleEvent
    {
        None,
        Jumped,
        Hit
    }
}
