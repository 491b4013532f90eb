/*
 * Forwards drags and presses on this object to the Dragging and Pressing handlers of its
 * ancestors.
 */
using UnityEngine;

public class CarouselInputPanel : MonoBehaviour
{
	private void OnDrag(Vector2 Delta)
	{
		SendMessageUpwards("Dragging", Delta);
	}

	private void OnPress(bool Pressing)
	{
		SendMessageUpwards("Pressing", Pressing);
	}
}
