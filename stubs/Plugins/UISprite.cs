// Stand-in for NGUI's UISprite: holds its atlas, sprite name and fill (0 to 1); no rendering.
using UnityEngine;

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";
	float fill = 1f;

	public float fillAmount {
		get { return fill; }
		set { fill = Mathf.Clamp01 (value); }
	}
}
