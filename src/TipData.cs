public class TipData
{
	public int Priority;

	public string TipTextID;

	public string PictureName;

	public int nbDisplayedLeft;

	public TipData(int p, string text, string picture)
	{
		Priority = p;
		TipTextID = text;
		PictureName = picture;
		// The remaining-display count starts out equal to the priority.
		nbDisplayedLeft = p;
	}
}
