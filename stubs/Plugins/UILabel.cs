// Stand-in for NGUI's UILabel: holds its text; no rendering.
public class UILabel : UIWidget
{
	public string text = "";
}
