/*
 * A credit label that, once given text and style, rises at Speed units per second and raises
 * OnLabelEnd when it reaches EndOffset. CreditsItemDesc carries the style and loads its font from
 * resources when first asked.
 */
using UnityEngine;

public class CreditsScrollingLabel : MonoBehaviour
{
	public delegate void ScrollingLabelEndHandler(CreditsScrollingLabel Label);

	public float Speed = 5f;

	public float EndOffset = 200f;

	protected UILabel Label;

	private bool bIsUpdating;

	public event ScrollingLabelEndHandler OnLabelEnd;

	public bool Updating
	{
		get
		{
			return bIsUpdating;
		}
		private set
		{
		}
	}

	private void Awake()
	{
		Label = GetComponent<UILabel>();
	}

	private void Update()
	{
		if (bIsUpdating)
		{
			Vector3 localPosition = base.transform.localPosition;
			localPosition.y += Time.deltaTime * Speed;
			base.transform.localPosition = localPosition;
			// Updating is cleared before the event fires, so each SetItem produces a single end
			// event.
			if (localPosition.y >= EndOffset)
			{
				bIsUpdating = false;
				if (this.OnLabelEnd != null)
				{
					this.OnLabelEnd(this);
				}
			}
		}
	}

	/// <summary>
	/// Does nothing without a UILabel; the font size is applied as the label's x and y scale.
	/// </summary>
	public virtual void SetItem(string Text, CreditsItemDesc Desc)
	{
		if (Label)
		{
			Label.text = Text;
			Label.transform.localScale = new Vector3(Desc.FontSize, Desc.FontSize, 1f);
			Label.bitmapFont = Desc.ItemFont;
			bIsUpdating = true;
		}
	}

	public void Reset()
	{
		bIsUpdating = false;
	}
}
public struct CreditsItemDesc
{
	public float FontSize;

	public float Offset;

	private GameObject Font;

	private string fontName;

	public string FontName
	{
		get
		{
			return fontName;
		}
		set
		{
			fontName = value;
		}
	}

	/// <summary>
	/// Loads the font object by FontName on first use and caches it; returns null when the resource
	/// or its UIFont is absent.
	/// </summary>
	public UIFont ItemFont
	{
		get
		{
			if (Font == null)
			{
				Font = Resources.Load(fontName) as GameObject;
			}
			if (Font != null)
			{
				return Font.GetComponent<UIFont>();
			}
			return null;
		}
	}
}
