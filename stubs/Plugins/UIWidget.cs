// Stand-in for NGUI's UIWidget: holds alpha, depth and pivot; no rendering.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public float alpha = 1f;
	public int depth;
	public Pivot pivot = Pivot.Center;

	// Nothing is drawn, so there is no pixel size to match.
	public void MakePixelPerfect ()
	{
	}
}
