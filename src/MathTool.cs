using UnityEngine;

/// <summary>
/// 地面 (XZ 平面) 上的几何判断：闪电的矩形区域，霰弹的扇形区域。
/// </summary>
public class MathTool
{
	/// <summary>
	/// point 是否在从 start 到 end、两侧各宽 halfWidth 的矩形内。
	/// </summary>
	public static bool PointInQuad(Vector3 point, Vector3 start, Vector3 end, float halfWidth)
	{
		Vector2 axis = new Vector2(end.x - start.x, end.z - start.z);
		Vector2 p = new Vector2(point.x - start.x, point.z - start.z);
		float length = axis.magnitude;
		if (length == 0f)
			return p.magnitude <= halfWidth;
		axis /= length;
		float along = p.x * axis.x + p.y * axis.y;
		float side = p.x * axis.y - p.y * axis.x;
		return along >= 0f && along <= length && Mathf.Abs(side) <= halfWidth;
	}

	/// <summary>
	/// point 是否在顶点 apex、两边指向 left 与 right、半径 radius 的扇形内（小于 180 度）。
	/// </summary>
	public static bool PointInSector(Vector3 point, Vector3 apex, Vector3 left, Vector3 right, float radius)
	{
		Vector2 l = new Vector2(left.x - apex.x, left.z - apex.z);
		Vector2 r = new Vector2(right.x - apex.x, right.z - apex.z);
		Vector2 p = new Vector2(point.x - apex.x, point.z - apex.z);
		if (p.magnitude > radius)
			return false;
		float lr = Cross(l, r);
		return Cross(l, p) * lr >= 0f && Cross(p, r) * lr >= 0f;
	}

	static float Cross(Vector2 a, Vector2 b)
	{
		return a.x * b.y - a.y * b.x;
	}
}
