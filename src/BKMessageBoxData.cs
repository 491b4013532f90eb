public class BKMessageBoxData
{
    public BKMessageBoxType Type;

    /// <summary>
    /// The localization key of the text.
    /// </summary>
    public string MessageBoxText;
}
