/*
 * Moves the object's local position by random x and y offsets for a set time, then sets it back to
 * its rest position.
 */
using UnityEngine;

/// <summary>
/// Shakes its camera for a time with a strength, then puts it back.
/// </summary>
public class CameraShaker : MonoBehaviour
{
    private Vector3 mRestPosition;
    private float mTimeLeft;
    private float mStrength;

    internal void DoShake(float a_duration, float a_strength)
    {
        // A shake started while one runs keeps the first rest position and only resets time and
        // strength.
        if (mTimeLeft <= 0f)
        {
            mRestPosition = transform.localPosition;
        }
        mTimeLeft = a_duration;
        mStrength = a_strength;
    }

    private void Update()
    {
        if (mTimeLeft <= 0f)
        {
            return;
        }
        mTimeLeft -= Time.deltaTime;
        transform.localPosition = mTimeLeft > 0f
            ? mRestPosition + new Vector3(Random.Range(-mStrength, mStrength), Random.Range(-mStrength, mStrength), 0f)
            : mRestPosition;
    }
}
