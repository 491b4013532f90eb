/// <summary>
/// Result and button-layout codes for a message box; each None value comes last.
/// </summary>
public enum MessageBoxResult
{   
    MBR_OK = 0,
    MBR_Yes,
    MBR_No,
    MBR_Close,

    MBR_None
}

public enum MessageBoxType
{
    MBT_NoButton = 0,
    MBT_OK,
    MBT_YesNo,
    MBT_None
}
