// Stand-in for the Unity engine type UnityEngine.LayerMask (the layers are Unity's built-in ones and those the scripts name).
using System.Collections.Generic;

namespace UnityEngine
{
	public partial struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> {
			{ "Default", 0 },
			{ "TransparentFX", 1 },
			{ "Ignore Raycast", 2 },
			{ "Water", 4 },
			{ "Win", 8 },
			{ "Lose", 9 },
			{ "Guide", 10 },
		};

		int m_Mask;

		public int value {
			get { return m_Mask; }
			set { m_Mask = value; }
		}

		// -1 for a name that is no layer.
		public static int NameToLayer (string layerName)
		{
			int layer;
			return layerName != null && layers.TryGetValue (layerName, out layer) ? layer : -1;
		}

		public static implicit operator int (LayerMask mask)
		{
			return mask.m_Mask;
		}

		public static implicit operator LayerMask (int intVal)
		{
			LayerMask mask;
			mask.m_Mask = intVal;
			return mask;
		}
	}
}
