/// <summary>
/// Button layouts a message box can use, from no button to Yes/No, with MBT_None last.
/// </summary>
public enum BKMessageBoxType
{
    MBT_NoButton,
    MBT_OK,
    MBT_YesNo,
    MBT_None
}
