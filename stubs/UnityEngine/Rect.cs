// Stand-in for the Unity engine type UnityEngine.Rect.
namespace UnityEngine
{
	public partial struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		// Left and bottom edges inside, right and top edges outside.
		public bool Contains (Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public bool Contains (Vector3 point)
		{
			return Contains (new Vector2 (point.x, point.y));
		}
	}
}
