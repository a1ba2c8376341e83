// Stand-in for NGUI's UILabel: only the members this game's scripts call.
public class UILabel : UIWidget
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value; }
	}
}
