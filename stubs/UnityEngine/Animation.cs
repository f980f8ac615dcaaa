// Stand-in for Unity's legacy Animation: no skinning; each state keeps its clock so the scripts'
// timing (IsPlaying, time, length, wrap modes, queued clips) works. A clip is art: 1 second unless set.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public partial class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public partial class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1f, weight = 1f;
		public WrapMode wrapMode;
		public bool enabled;
		public float length { get { return clip.length; } }
	}

	public partial class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		readonly List<string> queue = new List<string>();
		public AnimationClip clip;
		public WrapMode wrapMode;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// An unknown name gets a new one-second state, so this never gives null; Unity
				// gives null for a clip it does not have.
				if (!states.TryGetValue(name, out s))
					states[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
				return s;
			}
		}

		public IEnumerator GetEnumerator() { return new List<AnimationState>(states.Values).GetEnumerator(); }

		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.enabled) return true; return false; } }

		public bool IsPlaying(string name) { AnimationState s; return states.TryGetValue(name, out s) && s.enabled; }

		public bool Play() { return Play(clip != null ? clip.name : "default"); }

		public bool Play(string name)
		{
			Stop();
			AnimationState s = this[name];
			s.enabled = true;
			s.time = 0f;
			return true;
		}

		/// <summary>
		/// Starts at once, with no blend, and stops all other states; Unity fades over a short
		/// time.
		/// </summary>
		public void CrossFade(string name) { if (!IsPlaying(name)) Play(name); }

		public AnimationState CrossFadeQueued(string name)
		{
			if (isPlaying) queue.Add(name);
			else Play(name);
			return this[name];
		}

		public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0f; } queue.Clear(); }

		public void Stop(string name) { AnimationState s; if (states.TryGetValue(name, out s)) { s.enabled = false; s.time = 0f; } }

		internal void Tick(float dt)
		{
			if (!enabled) return;
			foreach (AnimationState s in new List<AnimationState>(states.Values))
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if (s.time < s.length || mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) continue;
				s.enabled = false;
				s.time = 0f;
				if (queue.Count > 0) { string next = queue[0]; queue.RemoveAt(0); this[next].enabled = true; this[next].time = 0f; }
			}
		}
	}
}
