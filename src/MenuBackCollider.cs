/*
 * On click, sends its configured message, by default ClickedBack, up the hierarchy.
 */
using UnityEngine;

public class MenuBackCollider : MonoBehaviour
{
	public string MessageToSend = "ClickedBack";

	protected void OnClick()
	{
		SendMessageUpwards(MessageToSend);
	}
}
