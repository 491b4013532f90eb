using UnityEngine;

/// <summary>
/// The message box: DisplayMessageBox shows a localized text with the buttons of its type; the buttons'
/// "OnYes", "OnNo" and "OnOk" messages hide it and fire OnMessageBoxResult.
/// </summary>
public class BKMessageBox : MonoBehaviour
{
    public delegate void MessageBoxResultHandler(BKMessageBoxResult a_result);

    public static event MessageBoxResultHandler OnMessageBoxResult;

    public GameObject panel;
    public UILabel textLabel;
    public GameObject yesButton;
    public GameObject noButton;
    public GameObject okButton;

    public static void DisplayMessageBox(BKMessageBoxData a_data)
    {
        BKMessageBox box = (BKMessageBox)FindObjectOfType(typeof(BKMessageBox));
        box.textLabel.text = Localization.instance.Get(a_data.MessageBoxText);
        box.yesButton.SetActive(a_data.Type == BKMessageBoxType.MBT_YesNo);
        box.noButton.SetActive(a_data.Type == BKMessageBoxType.MBT_YesNo);
        box.okButton.SetActive(a_data.Type == BKMessageBoxType.MBT_OK);
        box.panel.SetActive(true);
    }

    private void OnYes()
    {
        Close(BKMessageBoxResult.MBR_Yes);
    }

    private void OnNo()
    {
        Close(BKMessageBoxResult.MBR_No);
    }

    private void OnOk()
    {
        Close(BKMessageBoxResult.MBR_OK);
    }

    private void Close(BKMessageBoxResult a_result)
    {
        panel.SetActive(false);
        if (OnMessageBoxResult != null)
        {
            OnMessageBoxResult(a_result);
        }
    }
}
