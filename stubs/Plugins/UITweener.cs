// Stand-in for NGUI's UITweener: the base of the tweens; runs 0 to 1 over its duration by Time.deltaTime in Update.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut }
	public enum Style { Once, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	float time;

	void Update ()
	{
		time += Time.deltaTime;
		if (time < delay)
			return;
		float f = duration > 0f ? (time - delay) / duration : 1f;
		if (style == Style.PingPong) {
			f %= 2f;
			if (f > 1f)
				f = 2f - f;
		} else if (f >= 1f) {
			f = 1f;
			enabled = false;
		}
		Sample (f);
	}

	void Sample (float f)
	{
		if (method == Method.EaseIn)
			f = f * f;
		else if (method == Method.EaseOut)
			f = 1f - (1f - f) * (1f - f);
		OnUpdate (f);
	}

	protected abstract void OnUpdate (float factor);

	// Gets or adds the tween on go and sets it up as a new one-shot run; the caller sets from/to, then calls Restart.
	protected static T Begin<T> (GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T> ();
		if (comp == null)
			comp = go.AddComponent<T> ();
		comp.duration = duration;
		comp.method = Method.Linear;
		comp.style = Style.Once;
		comp.delay = 0f;
		return comp;
	}

	// A zero duration sets the end value at once.
	protected void Restart ()
	{
		time = 0f;
		enabled = duration > 0f;
		if (duration <= 0f)
			Sample (1f);
	}
}
