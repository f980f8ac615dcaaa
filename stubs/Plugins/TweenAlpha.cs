// Stand-in for NGUI's TweenAlpha: fades the alpha of the widget on its GameObject to a target over frames.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	UIWidget widget;

	protected override void OnUpdate (float factor)
	{
		if (widget != null)
			widget.alpha = from + (to - from) * factor;
	}

	public static TweenAlpha Begin (GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha> (go, duration);
		comp.widget = go.GetComponent<UIWidget> ();
		comp.from = comp.widget != null ? comp.widget.alpha : 1f;
		comp.to = alpha;
		comp.Restart ();
		return comp;
	}
}
