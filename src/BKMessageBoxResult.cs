/// <summary>
/// Possible outcomes of a message box, with MBR_None placed last after the button results.
/// </summary>
public enum BKMessageBoxResult
{
    MBR_OK,
    MBR_Yes,
    MBR_No,
    MBR_Close,
    MBR_None
}
