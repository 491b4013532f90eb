/*
 * A menu button that, when navigation is allowed, sends its message up the hierarchy, with or
 * without a variable, and requests a sound. It keeps its UIButton and collider in step with
 * Inactive. An owning InputFreezer, set through SetPanel, can block its clicks.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour, IInputFreezerWidget
{
	public string VariableToSend;

	protected UILabel FirstLabel;

	public string MessageToSend = "GoToNextPage";

	public string SoundToPlay = "SFX_Go";

	private UISprite SecondSprite;

	public bool Inactive;

	public bool isExclusive;

	protected InputFreezer panel;

	protected virtual void Awake()
	{
		if (!FirstLabel)
		{
			FirstLabel = GetComponentInChildren<UILabel>();
		}
		if (!SecondSprite)
		{
			SecondSprite = GetComponentInChildren<UISprite>();
		}
	}

	protected virtual void Start()
	{
		UIButton button = base.gameObject.GetComponent<UIButton>();
		if (button)
		{
			button.isEnabled = !Inactive;
		}
	}

	protected virtual void OnClick()
	{
		// Clicks are dropped while navigation is off, a load is running, or the owning panel is
		// frozen. An exclusive button freezes its panel, so no other click there goes through
		// until the panel is enabled again.
		if (MenuRoot.CanNavigate && !LoadingMgr.IsLoadingInProgress && (panel == null || !panel.IsFrozen))
		{
			if (isExclusive && panel)
			{
				panel.Freeze();
			}
			// A non-empty variable is sent as the message argument; otherwise the message is sent
			// alone.
			if (VariableToSend != string.Empty)
			{
				SendMessageUpwards(MessageToSend, VariableToSend);
			}
			else if (MessageToSend != string.Empty)
			{
				SendMessageUpwards(MessageToSend);
			}
			if (SoundToPlay != null && SoundToPlay != string.Empty)
			{
				SendMessageUpwards("PlaySound", SoundToPlay);
			}
		}
	}

	protected virtual void OnEnable()
	{
		CheckState();
	}

	public void SetLabel(string NewLabel)
	{
		if (FirstLabel)
		{
			FirstLabel.text = NewLabel;
		}
	}

	public void SetSprite(string NewSprite)
	{
		if (SecondSprite)
		{
			SecondSprite.spriteName = NewSprite;
		}
	}

	public void SetStatusSprite(bool active)
	{
		if (SecondSprite)
		{
			if (active)
			{
				SecondSprite.color = Color.gray;
			}
			else
			{
				SecondSprite.color = Color.white;
			}
		}
	}

	private void CheckStateAfterApparition()
	{
		CheckState();
	}

	/// <summary>
	/// Runs on enable so the button and its collider match Inactive.
	/// </summary>
	public void CheckState()
	{
		UIButton button = base.gameObject.GetComponent<UIButton>();
		if (button)
		{
			button.isEnabled = !Inactive;
		}
		Collider buttonCollider = base.gameObject.GetComponent<Collider>();
		if (buttonCollider)
		{
			buttonCollider.enabled = !Inactive;
		}
	}

	private void SetMessageToSend(string NewMessage)
	{
		MessageToSend = NewMessage;
	}

	public void SetPanel(InputFreezer a_parent)
	{
		panel = a_parent;
	}
}
