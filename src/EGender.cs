/// <summary>
/// Gender choices, with Male as 0 and Female as 1.
/// </summary>
public enum EGender
{
    Male,
    Female
}
