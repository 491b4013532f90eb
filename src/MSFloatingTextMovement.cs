using UnityEngine;

/// <summary>
/// A floating score text: it rises while it lives, green for a gain and red for a loss.
/// </summary>
public class MSFloatingTextMovement : MonoBehaviour
{
    public Color positiveColor = new Color(0f, 1f, 0f);
    public Color negativeColor = new Color(1f, 0f, 0f);
    public float riseSpeed = 100f;

    private void Update()
    {
        transform.localPosition = transform.localPosition + Vector3.up * (riseSpeed * Time.deltaTime);
    }
}
