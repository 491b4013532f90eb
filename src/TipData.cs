/// <summary>
/// Holds a tip's text ID, picture and priority; its remaining display count starts equal to the
/// priority.
/// </summary>
public class TipData
{
	public int Priority;

	public string TipTextID;

	public string PictureName;

	public int nbDisplayedLeft;

	public TipData(int priority, string text, string picture)
	{
		Priority = priority;
		TipTextID = text;
		PictureName = picture;
		nbDisplayedLeft = priority;
	}
}
