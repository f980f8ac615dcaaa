// Stand-in for the iTween plug-in: MoveTo (along "path" or to "position", "time", "easetype") at constant speed, ShakePosition, the path helpers; driven by Update with Time.deltaTime.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad }

	Vector3[] path;
	bool shake;
	Vector3 amount;
	Vector3 origin;
	float time;
	float elapsed;
	EaseType easeType;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.path = args.Contains ("path") ? (Vector3[])args ["path"] : new Vector3[] { target.transform.position, (Vector3)args ["position"] };
		tween.time = (float)args ["time"];
		if (args.Contains ("easetype"))
			tween.easeType = (EaseType)args ["easetype"];
	}

	// Shakes the position by up to amount on each axis, fading to none over time, then puts it back.
	public static void ShakePosition (GameObject target, Vector3 amount, float time)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.shake = true;
		tween.amount = amount;
		tween.origin = target.transform.position;
		tween.time = time;
	}

	public static void Pause (GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween> ())
			tween.enabled = false;
	}

	public static void Resume (GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween> ())
			tween.enabled = true;
	}

	public static float PathLength (Vector3[] path)
	{
		float length = 0f;
		for (int i = 0; i < path.Length - 1; i++)
			length += Vector3.Distance (path [i], path [i + 1]);
		return length;
	}

	// Each segment takes an equal share of percent, e.g. 0.5 on a three-point path is the middle point.
	public static Vector3 PointOnPath (Vector3[] path, float percent)
	{
		int segments = path.Length - 1;
		if (segments < 1)
			return path [0];
		float p = Mathf.Clamp01 (percent) * segments;
		int i = Mathf.Min ((int)p, segments - 1);
		return Vector3.Lerp (path [i], path [i + 1], p - i);
	}

	public static void DrawPathGizmos (Transform[] path, Color color)
	{
		Gizmos.color = color;
		for (int i = 0; i < path.Length - 1; i++)
			Gizmos.DrawLine (path [i].position, path [i + 1].position);
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01 (elapsed / time) : 1f;
		if (shake) {
			float f = 1f - t;
			transform.position = origin + new Vector3 (Random.Range (-amount.x, amount.x) * f, Random.Range (-amount.y, amount.y) * f, Random.Range (-amount.z, amount.z) * f);
		} else
			transform.position = PointAtDistance (path, (easeType == EaseType.easeInQuad ? t * t : t) * PathLength (path));
		if (t >= 1f)
			Destroy (this);
	}

	static Vector3 PointAtDistance (Vector3[] path, float distance)
	{
		for (int i = 0; i < path.Length - 1; i++) {
			float d = Vector3.Distance (path [i], path [i + 1]);
			if (distance <= d && d > 0f)
				return Vector3.Lerp (path [i], path [i + 1], distance / d);
			distance -= d;
		}
		return path [path.Length - 1];
	}
}
