/*
 * Drives a carousel of buttons that show a window of elements around a selected one, moving one
 * step at a time. Subclasses supply the element count and fill each button, and UpdateMenu places
 * the selection on the middle button. GoNext and GoPrevious play a fixed-length tween from Update.
 * Dragging and Pressing messages, sent up from child widgets, switch it to sliding, where a 0–1
 * progress Factor and a Velocity advance each frame. Both paths change the selection through
 * GoToNextIndex and end in the idle state.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class CarouselBase : BasePanel
{
	public enum CarouselDirection
	{
		Horizontal,
		Vertical
	}

	protected enum CarouselStates
	{
		CS_Idle,
		CS_GoingRight,
		CS_GoingLeft,
		CS_Sliding,
		CS_Busy,
		CS_Count
	}

	public CarouselButton[] Buttons;

	protected CarouselStates CurrentCarouselState;

	protected int MiddleButtonIndex;

	protected int SelectedElementIndex;

	public CarouselDirection Direction;

	/// <summary>
	/// Drag distance, in units of a 768-pixel-tall screen, that counts as one full step.
	/// </summary>
	public float TweenDisplacementFactor = 355f;

	private List<UITweener> GoingLeftTweeners = new List<UITweener>();

	private List<UITweener> GoingRightTweeners = new List<UITweener>();

	private float TweenLastsTime = 0.35f;

	private float CurrentTweenTime;

	/// <summary>
	/// Progress of the current step from 0 to 1; the active tweeners are sampled at this value.
	/// </summary>
	private float Factor;

	private bool bIsGoingLeft = true;

	/// <summary>
	/// Sliding speed in steps per second, decayed each frame in UpdateSliding.
	/// </summary>
	private float Velocity;

	private bool bIsDragging;

	private bool bIsPlayerStopped;

	/// <summary>
	/// Set once the latest drag delta has been added to Factor, so each Dragging call moves it only
	/// once.
	/// </summary>
	private bool bIsDragDelta = true;

	private float DragDelta;

	private Vector2 ScreenSize;

	private float HorizontalFactorCorrection = 1f;

	private float VerticalFactorCorrection = 1f;

	/// <summary>
	/// While true, a drag flips Factor without stepping the selection; any index change clears it.
	/// </summary>
	private bool bFirstDragAfterIdle = true;

	public bool loopingCarousel = true;

	/// <summary>
	/// The setter fires OnStateChanged only when the value actually changes.
	/// </summary>
	protected CarouselStates CarouselState
	{
		get
		{
			return CurrentCarouselState;
		}
		set
		{
			if (CurrentCarouselState != value)
			{
				CurrentCarouselState = value;
				OnStateChanged();
			}
		}
	}

	protected abstract void InitializeElementList();

	protected abstract int GetElementCount();

	protected abstract void SetButton(int ButtonIndex, int CurrentElement);

	protected override void Awake()
	{
		ScreenSize = new Vector2(Screen.currentResolution.width, Screen.currentResolution.height);
		// Scales pixel drags to a 768-pixel-tall screen: at 1536 pixels tall the correction is
		// 0.5.
		HorizontalFactorCorrection = 768f / ScreenSize.y;
		VerticalFactorCorrection = 768f / ScreenSize.y;
		// With 5 buttons the middle is index 2; with 4 buttons it is also 2.
		MiddleButtonIndex = Buttons.Length / 2;
		InitializeTweeners();
		base.Awake();
	}

	protected virtual void Update()
	{
		// A click-driven step lasts 0.35 s: after 0.175 s Factor is 0.5, and the state returns to
		// idle once Factor reaches 1.
		if (CarouselState == CarouselStates.CS_GoingLeft || CarouselState == CarouselStates.CS_GoingRight)
		{
			CurrentTweenTime += Time.deltaTime;
			Factor = CurrentTweenTime / TweenLastsTime;
			Factor = Mathf.Clamp01(Factor);
			UpdateTweeners(CarouselState == CarouselStates.CS_GoingLeft, Factor);
			if (Factor >= 1f)
			{
				CarouselState = CarouselStates.CS_Idle;
			}
		}
		if (CarouselState == CarouselStates.CS_Sliding)
		{
			UpdateSliding();
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Finishes any motion before the subclass rebuilds its element list, then redraws around
		// the kept selection.
		StopCarousel();
		InitializeElementList();
		UpdateMenu(SelectedElementIndex);
	}

	/// <summary>
	/// Skips a missing or out-of-range button; an element index outside 0..count-1 hides the button
	/// instead of filling it.
	/// </summary>
	private void SetButtonCheck(int ButtonIndex, int CurrentElement)
	{
		if (Buttons != null && ButtonIndex < Buttons.Length && Buttons[ButtonIndex] != null)
		{
			if (CurrentElement >= 0 && CurrentElement < GetElementCount())
			{
				Buttons[ButtonIndex].ApplyActiveState(true);
				SetButton(ButtonIndex, CurrentElement);
			}
			else
			{
				Buttons[ButtonIndex].ApplyActiveState(false);
			}
		}
	}

	/// <summary>
	/// Fills the middle button with SelectedElement, then moves outward one element per button.
	/// With looping, 5 buttons, 7 elements and selection 0, the buttons show 5, 6, 0, 1, 2. Without
	/// looping the two left buttons get -1 and -2 and are hidden. A negative selection changes
	/// nothing.
	/// </summary>
	protected virtual void UpdateMenu(int SelectedElement)
	{
		int elementCount = GetElementCount();
		if (SelectedElement >= 0 && elementCount >= 0)
		{
			int elementIndex = SelectedElement;
			SetButtonCheck(MiddleButtonIndex, elementIndex);
			for (int buttonIndex = MiddleButtonIndex - 1; buttonIndex >= 0; buttonIndex--)
			{
				elementIndex--;
				if (elementIndex < 0 && loopingCarousel)
				{
					elementIndex = elementCount - 1;
				}
				SetButtonCheck(buttonIndex, elementIndex);
			}
			elementIndex = SelectedElement;
			for (int buttonIndex = MiddleButtonIndex + 1; buttonIndex < Buttons.Length; buttonIndex++)
			{
				elementIndex++;
				if (elementIndex > elementCount - 1 && loopingCarousel)
				{
					elementIndex = 0;
				}
				SetButtonCheck(buttonIndex, elementIndex);
			}
			SelectedElementIndex = SelectedElement;
		}
	}

	/// <summary>
	/// Child tweeners are forced to linear and disabled so they move only when this class samples
	/// them. Group 1 plays for leftward steps and group 2 for rightward steps; the others are only
	/// disabled.
	/// </summary>
	private void InitializeTweeners()
	{
		UITweener[] tweeners = GetComponentsInChildren<UITweener>();
		for (int i = 0; i < tweeners.Length; i++)
		{
			tweeners[i].method = UITweener.Method.Linear;
			if (tweeners[i].tweenGroup == 1)
			{
				GoingLeftTweeners.Add(tweeners[i]);
			}
			else if (tweeners[i].tweenGroup == 2)
			{
				GoingRightTweeners.Add(tweeners[i]);
			}
			tweeners[i].StopAllCoroutines();
			tweeners[i].enabled = false;
		}
	}

	/// <summary>
	/// Starts only from idle. The selection changes first, then the left tweeners are reset to
	/// their start so Update can run them from 0 to 1.
	/// </summary>
	protected void GoNext()
	{
		if (CarouselState == CarouselStates.CS_Idle)
		{
			GoToNextIndex(1);
			for (int i = 0; i < GoingLeftTweeners.Count; i++)
			{
				GoingLeftTweeners[i].Sample(0f, false);
			}
			CarouselState = CarouselStates.CS_GoingLeft;
		}
	}

	protected void GoPrevious()
	{
		if (CarouselState == CarouselStates.CS_Idle)
		{
			GoToNextIndex(-1);
			for (int i = 0; i < GoingRightTweeners.Count; i++)
			{
				GoingRightTweeners[i].Sample(0f, false);
			}
			CarouselState = CarouselStates.CS_GoingRight;
		}
	}

	/// <summary>
	/// With 5 elements and index 4, a step of 1 gives 0 when looping. Without looping it stays 4,
	/// and Velocity is zeroed and Factor set to 1 so a slide stops at the end. It also restarts the
	/// tween timer before redrawing.
	/// </summary>
	private void GoToNextIndex(int Step)
	{
		int newIndex = SelectedElementIndex + Step;
		bool pastEnd = false;
		if (newIndex < 0)
		{
			newIndex = loopingCarousel ? GetElementCount() - 1 : 0;
			pastEnd = true;
		}
		else if (newIndex > GetElementCount() - 1)
		{
			newIndex = loopingCarousel ? 0 : GetElementCount() - 1;
			pastEnd = true;
		}
		if (pastEnd && !loopingCarousel)
		{
			Velocity = 0f;
			Factor = 1f;
		}
		CurrentTweenTime = 0f;
		bFirstDragAfterIdle = false;
		UpdateMenu(newIndex);
	}

	private void UpdateTweeners(bool GoLeft, float Factor)
	{
		List<UITweener> tweeners = GoLeft ? GoingLeftTweeners : GoingRightTweeners;
		if (tweeners != null)
		{
			for (int i = 0; i < tweeners.Count; i++)
			{
				tweeners[i].Sample(this.Factor, true);
			}
		}
	}

	/// <summary>
	/// The vertical sign is flipped so that moving up counts like moving left. A 71-pixel drag at
	/// 768 pixels tall is 71 / 355 = 0.2 of a step, which at 60 frames per second sets Velocity to
	/// 12.
	/// </summary>
	public void Dragging(Vector2 Delta)
	{
		float deltaPosition = 0f;
		float factorCorrection = 0f;
		if (Direction == CarouselDirection.Horizontal)
		{
			deltaPosition = Delta.x;
			factorCorrection = HorizontalFactorCorrection;
		}
		else
		{
			deltaPosition = -Delta.y;
			factorCorrection = VerticalFactorCorrection;
		}
		bool canDrag = true;
		// Without looping, a drag further past the first or last element is ignored once that step
		// is all but complete.
		if (!loopingCarousel && ((deltaPosition < 0f && SelectedElementIndex >= GetElementCount() - 1 && bIsGoingLeft) || (deltaPosition > 0f && SelectedElementIndex <= 0 && !bIsGoingLeft)) && Factor > 0.99f)
		{
			canDrag = false;
		}
		if (canDrag)
		{
			CarouselState = CarouselStates.CS_Sliding;
			DragDelta = Mathf.Abs(deltaPosition) * factorCorrection / TweenDisplacementFactor;
			Velocity = DragDelta / Time.deltaTime;
			bool dragsLeft = deltaPosition < 0f;
			// A change of direction flips the progress, so 0.3 becomes 0.7. Except on the first
			// drag, the selection also steps back against the old direction so progress is
			// measured from the other side.
			if (dragsLeft != bIsGoingLeft || bFirstDragAfterIdle)
			{
				Factor = 1f - Factor;
				if (!bFirstDragAfterIdle)
				{
					GoToNextIndex(bIsGoingLeft ? -1 : 1);
				}
			}
			bIsGoingLeft = dragsLeft;
			bIsDragging = true;
			bIsDragDelta = false;
		}
	}

	private void UpdateSliding()
	{
		if (!bIsDragging)
		{
			Factor += Velocity * Time.deltaTime;
		}
		else if (!bIsDragDelta)
		{
			if (!loopingCarousel && Factor + DragDelta > 1f && ((SelectedElementIndex >= GetElementCount() - 1 && bIsGoingLeft) || (SelectedElementIndex <= 0 && !bIsGoingLeft)))
			{
				Factor = 1f;
			}
			else
			{
				Factor += DragDelta;
			}
			bIsDragDelta = true;
		}
		// Each whole step moves the selection in the drag direction, with left counting as +1:
		// Factor 1.3 becomes 0.3 after one index change, and Velocity is damped.
		while (Factor > 1f)
		{
			Factor -= 1f;
			GoToNextIndex(bIsGoingLeft ? 1 : -1);
			ComputeInertia(ref Velocity, 0f, Velocity * 2f);
		}
		if (Velocity > 0f)
		{
			// A press without a drag stops the slide almost at once. Otherwise speed drops by 3 ×
			// max(Velocity, 1) per second, for example from 12 to 11.4 in a 1/60 s frame.
			Velocity -= Time.deltaTime * (bIsPlayerStopped ? 10000f : 3f * (Velocity > 1f ? Velocity : 1f));
		}
		if (Velocity < 0.005f)
		{
			Velocity = 0f;
		}
		// Once released and slower than 2 steps per second, Factor eases to 1 past halfway or back
		// to 0 below it, snapping within 0.001.
		if (!bIsPlayerStopped && !bIsDragging && Velocity < 2f)
		{
			if (Factor > 0.5f)
			{
				ComputeInertia(ref Factor, 1f, (1f - Factor) / 1.5f);
				if (Factor >= 0.999f)
				{
					Factor = 1f;
					Velocity = 0f;
				}
			}
			else
			{
				ComputeInertia(ref Factor, 0f, Factor / 1.5f);
				if (Factor <= 0.001f)
				{
					Factor = 0f;
					Velocity = 0f;
				}
			}
		}
		if (Velocity == 0f && (Factor == 0f || Factor >= 1f))
		{
			// Settling at 0 means the slide returned to the previous element, so the selection
			// steps back against the direction and Factor is marked complete at 1.
			if (Factor == 0f)
			{
				Factor = 1f;
				GoToNextIndex(bIsGoingLeft ? -1 : 1);
			}
			if (!bIsPlayerStopped)
			{
				CarouselState = CarouselStates.CS_Idle;
			}
		}
		UpdateTweeners(bIsGoingLeft, Factor);
	}

	/// <summary>
	/// Used both to damp Velocity and to snap Factor. With a time constant of five frames, value
	/// becomes (4.5·value + target) / 5.5.
	/// </summary>
	private void ComputeInertia(ref float value, float target, float timeConstant)
	{
		float deltaTime = Time.deltaTime;
		// The time constant is in seconds, floored at half a frame. When it is one frame, value
		// becomes (0.5·value + target) / 1.5. At the floor, value jumps straight to target.
		float frames = Mathf.Max(timeConstant, 0.5f * deltaTime) / deltaTime;
		value = (value * (frames - 0.5f) + target) / (frames + 0.5f);
	}

	/// <summary>
	/// Any press message during a drag ends the drag and leaves the slide to inertia; otherwise
	/// pressing holds the carousel still until release.
	/// </summary>
	public void Pressing(bool Pressing)
	{
		if (bIsDragging)
		{
			bIsPlayerStopped = false;
			bIsDragging = false;
		}
		else
		{
			bIsPlayerStopped = Pressing;
		}
	}

	protected virtual void OnStateChanged()
	{
	}

	/// <summary>
	/// A timed step is sampled at its end and goes idle; a slide runs one update with Factor 1 and
	/// no velocity.
	/// </summary>
	protected void StopCarousel()
	{
		if (CarouselState != CarouselStates.CS_Idle)
		{
			Factor = 1f;
			Velocity = 0f;
			if (CarouselState == CarouselStates.CS_GoingLeft || CarouselState == CarouselStates.CS_GoingRight)
			{
				UpdateTweeners(CarouselState == CarouselStates.CS_GoingLeft, Factor);
				if (Factor >= 1f)
				{
					CarouselState = CarouselStates.CS_Idle;
				}
			}
			if (CarouselState == CarouselStates.CS_Sliding)
			{
				UpdateSliding();
			}
		}
	}
}
