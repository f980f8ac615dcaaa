// Stand-in for NGUI's TweenScale: scales the local scale to a target over frames.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float factor)
	{
		transform.localScale = from + (to - from) * factor;
	}

	public static TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale> (go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		comp.Restart ();
		return comp;
	}
}
