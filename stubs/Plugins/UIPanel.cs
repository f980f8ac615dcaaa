// Stand-in for NGUI's UIPanel: holds its clip range (x, y centre, width, height); no clipping is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}
