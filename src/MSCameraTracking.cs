using UnityEngine;

/// <summary>
/// Follows its target down the pool (along z), from where the camera stood at the race start.
/// </summary>
public class MSCameraTracking : MonoBehaviour
{
    public Transform target;

    private Vector3 mStartPosition;
    private float mTargetStartZ;

    private void Awake()
    {
        mStartPosition = transform.position;
    }

    private void LateUpdate()
    {
        if (target)
        {
            transform.position = mStartPosition + Vector3.forward * (target.position.z - mTargetStartZ);
        }
    }

    internal void ResetPosition()
    {
        transform.position = mStartPosition;
        if (target)
        {
            mTargetStartZ = target.position.z;
        }
    }
}
