// Stand-in for NGUI's UITexture: holds its texture; no rendering.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
