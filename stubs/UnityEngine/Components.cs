// Stand-in for Unity's built-in components: colliders, renderers, materials, textures, audio,
// particles, GUI text and lights. No rendering and no audio output: they hold the values the scripts set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Collider : Component
	{
		bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		/// <summary>
		/// Only BoxCollider overrides this, so rays pass through every other collider type, which
		/// Unity's physics would hit.
		/// </summary>
		internal virtual bool Raycast(Ray ray, out float distance) { distance = 0f; return false; }
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// Slab test in the collider's local space (scale folded into the box).
		internal override bool Raycast(Ray ray, out float distance)
		{
			distance = 0f;
			Transform t = transform;
			Vector3 o = t.InverseTransformPoint(ray.origin) - center;
			Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			Vector3 h = size * 0.5f;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { h.x, h.y, h.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-8f)
				{
					if (os[i] < -hs[i] || os[i] > hs[i]) return false;
					continue;
				}
				float a = (-hs[i] - os[i]) / ds[i], b = (hs[i] - os[i]) / ds[i];
				tmin = Math.Max(tmin, Math.Min(a, b));
				tmax = Math.Min(tmax, Math.Max(a, b));
			}
			if (tmax < Math.Max(tmin, 0f)) return false;
			distance = Math.Max(tmin, 0f);
			return true;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static partial class Physics
	{
		public const int DefaultRaycastLayers = -5;

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float distance) { RaycastHit hit; return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float distance, int layerMask) { RaycastHit hit; return Raycast(ray, out hit, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Raycast(new Ray(origin, direction), out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hit, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit hit; return Raycast(new Ray(origin, direction), out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { RaycastHit hit; return Raycast(new Ray(origin, direction), out hit, distance, layerMask); }

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			float best = distance;
			bool found = false;
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					float d;
					if (!c.enabled || !c.Raycast(ray, out d) || d > best) continue;
					best = d;
					found = true;
					hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
				}
			}
			return found;
		}
	}

	public partial class Renderer : Component
	{
		bool on = true;
		Material shared;
		// As in Unity, material is this renderer's own copy of the shared one (a copy of the object does not share it).
		[NonSerialized] Material mat;
		public bool enabled { get { return on; } set { on = value; } }
		public Material material { get { return mat ?? (mat = shared != null ? new Material(shared) : (shared = new Material())); } set { mat = shared = value; } }
	}

	public partial class SkinnedMeshRenderer : Renderer { public Transform rootBone; }

	public partial class TrailRenderer : Renderer { public float time, startWidth, endWidth; }

	public partial class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; }
	}

	public partial class Texture : Object
	{
		public int width = 1, height = 1;
	}

	public partial class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// Both overloads do nothing, where Unity copies pixels from the active render target into
		/// the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }

		// A blank picture (no renderer): a valid PNG of width x height transparent pixels.
		public byte[] EncodeToPNG()
		{
			System.IO.MemoryStream raw = new System.IO.MemoryStream();
			for (int y = 0; y < height; y++) { raw.WriteByte(0); raw.Write(new byte[width * 4], 0, width * 4); }
			System.IO.MemoryStream z = new System.IO.MemoryStream();
			using (System.IO.Compression.ZLibStream zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true))
				raw.WriteTo(zs);
			System.IO.MemoryStream png = new System.IO.MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			Put(ihdr, 0, width); Put(ihdr, 4, height); ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Put(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		static void Chunk(System.IO.Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			Put(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xffffffff;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] c = new byte[4];
			Put(c, 0, (int)~crc);
			s.Write(c, 0, 4);
		}
	}

	public partial class AudioClip : Object
	{
		public float length = 1f;
	}

	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, playOnAwake = true;
		bool playing;
		public bool isPlaying { get { return playing; } }
		/// <summary>
		/// Only a flag: isPlaying stays true until Stop or Pause even for a clip that does not
		/// loop, where Unity clears it when the clip ends.
		/// </summary>
		public void Play() { playing = clip != null; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}

	public partial class ParticleEmitter : Component
	{
		public bool emit = true, enabled = true;
		public float minEmission, maxEmission, minSize, maxSize, minEnergy, maxEnergy;
		public int particleCount;
	}

	public partial class ParticleSystem : Component
	{
		public float emissionRate, duration = 1f, startSize = 1f, startSpeed, startLifetime = 1f;
		public bool loop = true, playOnAwake = true;
		/// <summary>
		/// Starts out playing whatever playOnAwake says and never stops on its own, where Unity
		/// plays on awake only with playOnAwake set and lets a system that does not loop stop once
		/// it is done.
		/// </summary>
		bool playing = true;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Clear() { }
	}

	public partial class GUIText : Behaviour
	{
		public string text = "";
		public Material material = new Material();
	}

	public partial class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f, range = 10f;
	}
}
