/*
 * A carousel button that hides itself by shrinking a wrapper around its children. Any button not
 * sending GoPrevious or GoNext is treated as the center button. Drag and press input is forwarded
 * up to the carousel.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class CarouselButton : MenuButton
{
	protected bool IsCenter;

	private bool bIsActivated = true;

	private GameObject ScalableParent;

	protected override void Awake()
	{
		base.Awake();
		IsCenter = MessageToSend != "GoPrevious" && MessageToSend != "GoNext";
		ScalableParent = new GameObject("ScalableParent");
		ScalableParent.transform.parent = base.transform;
		ScalableParent.transform.localPosition = Vector3.zero;
		ScalableParent.transform.localScale = Vector3.one;
		ScalableParent.transform.localRotation = Quaternion.identity;
		// Children are gathered first and reparented afterward, because moving them inside the
		// GetChild loop would shift the indices.
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < base.transform.childCount; i++)
		{
			Transform child = base.transform.GetChild(i);
			if (child != ScalableParent.transform)
			{
				children.Add(child);
			}
		}
		for (int j = 0; j < children.Count; j++)
		{
			children[j].parent = ScalableParent.transform;
		}
	}

	/// <summary>
	/// Hidden buttons ignore clicks; the center button runs its own action before the base message
	/// is sent.
	/// </summary>
	protected override void OnClick()
	{
		if (bIsActivated)
		{
			if (IsCenter)
			{
				CenterButtonClicked();
			}
			base.OnClick();
		}
	}

	protected void OnDrag(Vector2 Delta)
	{
		SendMessageUpwards("Dragging", Delta, SendMessageOptions.DontRequireReceiver);
	}

	protected void OnPress(bool Pressing)
	{
		if (bIsActivated)
		{
			SendMessageUpwards("Pressing", Pressing, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Hides the button by scaling the wrapper to 0.0001 rather than disabling it; before Awake
	/// creates the wrapper, the call records nothing.
	/// </summary>
	internal void ApplyActiveState(bool activate)
	{
		if (activate == bIsActivated)
		{
			return;
		}
		if (ScalableParent != null)
		{
			if (activate)
			{
				ScalableParent.transform.localScale = Vector3.one;
			}
			else
			{
				ScalableParent.transform.localScale = new Vector3(0.00010f, 0.00010f, 0.00010f);
			}
			bIsActivated = activate;
		}
	}

	protected abstract void CenterButtonClicked();
}
