// Stand-in for NGUI's UISprite: only the members this game's scripts call.
public class UISprite : UIWidget
{
	public float fillAmount = 1f;
}
