/*
 * A panel that hands itself to each child input widget and can freeze their clicks until it is
 * enabled again.
 */
using UnityEngine;

public class InputFreezer : MonoBehaviour
{
	protected bool isInputFrozen;

	internal bool IsFrozen
	{
		get
		{
			return isInputFrozen;
		}
	}

	protected virtual void Awake()
	{
		foreach (IInputFreezerWidget widget in GetComponentsInChildren<IInputFreezerWidget>())
		{
			widget.SetPanel(this);
		}
	}

	protected virtual void OnEnable()
	{
		isInputFrozen = false;
	}

	internal void Freeze()
	{
		isInputFrozen = true;
	}
}
