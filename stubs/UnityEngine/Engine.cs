// Stand-in for Unity's player loop: live objects, the life cycle, messages, coroutines, Invoke, Destroy, level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Routine
		{
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object waiting;
			public float waitUntil;
			public bool done;
			public Coroutine handle;
		}

		internal class Invocation
		{
			public string method;
			public float due, rate;
		}

		static List<GameObject> live = new List<GameObject>();
		static List<MonoBehaviour> toStart = new List<MonoBehaviour>();
		static List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string pendingLevel;
		internal static AsyncOperation pendingAsync;

		internal static void Reset()
		{
			foreach (GameObject go in live.ToArray())
				if (!go.destroyed && go.transform.parent == null) DestroyTree(go);
			foreach (GameObject go in live.ToArray())
			{
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
			}
			live.Clear();
			toStart.Clear();
			pendingDestroy.Clear();
			pendingLevel = null;
			pendingAsync = null;
		}

		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject go in live.ToArray()) if (!go.destroyed) yield return go;
		}

		internal static void Register(GameObject go) { live.Add(go); }

		static IEnumerable<MonoBehaviour> Behaviours(GameObject root)
		{
			foreach (Transform t in root.transform.AllBelow())
				foreach (Component c in t.gameObject.components.ToArray())
					if (c is MonoBehaviour && !c.destroyed) yield return (MonoBehaviour)c;
		}

		// --- life cycle ---
		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && c.gameObject.activeInHierarchy) Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null, false);
			}
			if (b.enabledFlag && !b.destroyed && b.gameObject.activeInHierarchy && !b.enabledCalled)
			{
				b.enabledCalled = true;
				if (!b.started) { toStart.Remove(b); toStart.Add(b); }
				Call(b, "OnEnable", null, false);
			}
		}

		internal static void Activated(GameObject go)
		{
			foreach (MonoBehaviour b in Behaviours(go))
				if (b.gameObject.activeInHierarchy) Wake(b);
		}

		internal static void Deactivated(GameObject go)
		{
			foreach (MonoBehaviour b in Behaviours(go))
			{
				if (b.gameObject.activeInHierarchy) continue;
				foreach (Routine r in b.routines) r.done = true;
				if (b.enabledCalled)
				{
					b.enabledCalled = false;
					Call(b, "OnDisable", null, false);
				}
			}
		}

		internal static void EnabledChanged(MonoBehaviour b, bool value)
		{
			if (value) Wake(b);
			else if (b.enabledCalled)
			{
				b.enabledCalled = false;
				Call(b, "OnDisable", null, false);
			}
		}

		// --- messages ---
		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1 && (m == null || mi.GetParameters().Length > 0)) m = mi;
			methods[key] = m;
			return m;
		}

		// Calls a message by name; a returned IEnumerator runs as a coroutine unless the caller takes it.
		internal static object Call(MonoBehaviour b, string name, object arg, bool returnRoutine)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null) return null;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object r = m.Invoke(b, ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
				if (r is IEnumerator && !returnRoutine) StartRoutine(b, (IEnumerator)r);
				return r;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		internal static bool Send(GameObject go, string name, object arg)
		{
			if (!go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed || Find(b.GetType(), name) == null) continue;
				any = true;
				Call(b, name, arg, false);
			}
			return any;
		}

		// --- coroutines ---
		internal static Coroutine StartRoutine(MonoBehaviour b, IEnumerator e)
		{
			Routine r = new Routine();
			r.handle = new Coroutine { routine = r };
			r.stack.Push(e);
			if (!b.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				r.done = true;
				return r.handle;
			}
			b.routines.Add(r);
			Advance(r);
			return r.handle;
		}

		static void Advance(Routine r)
		{
			while (!r.done && r.stack.Count > 0)
			{
				IEnumerator e = r.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); r.done = true; break; }
				if (!more) { r.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
				r.waiting = y;
				if (y is WaitForSeconds) r.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
			r.done = true;
		}

		static bool Ready(Routine r, bool endOfFrame)
		{
			object w = r.waiting;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return Time.time >= r.waitUntil;
			if (w is Coroutine) return ((Coroutine)w).routine.done;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			return true;
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (GameObject go in LiveObjects())
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.routines.Count == 0) continue;
					foreach (Routine r in b.routines.ToArray())
						if (!r.done && !b.destroyed && Ready(r, endOfFrame)) Advance(r);
					b.routines.RemoveAll(r => r.done);
				}
		}

		// --- the frame ---
		static void ForEachEnabled(string message)
		{
			foreach (GameObject go in LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.destroyed && b.enabledFlag && b.started && go.activeInHierarchy) Call(b, message, null, false);
				}
			}
		}

		internal static void Frame(float step)
		{
			Time.BeginFrame(step);
			AndroidJavaObject.Deliver();
			// Start runs in the order the behaviours were enabled, as Unity queues them.
			foreach (MonoBehaviour b in toStart.ToArray())
			{
				toStart.Remove(b);
				if (!b.started && b.enabledCalled && !b.destroyed && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start", null, false);
				}
			}
			// FixedUpdate runs exactly once per frame, just before Update; Unity runs it on a
			// fixed timestep, which can mean none or several calls in one frame.
			ForEachEnabled("FixedUpdate");
			ForEachEnabled("Update");
			foreach (GameObject go in LiveObjects())
				if (go.activeInHierarchy) foreach (Animation a in go.GetComponents<Animation>()) a.Tick(Time.deltaTime);
			RunRoutines(false);
			RunInvokes();
			ForEachEnabled("LateUpdate");
			// OnGUI is called once per frame here; Unity calls it once per GUI event, at least for
			// layout and repaint.
			ForEachEnabled("OnGUI");
			RunRoutines(true);
			DestroyDue();
			if (pendingAsync != null && pendingAsync.Ready()) { pendingLevel = pendingAsync.level; pendingAsync.Finish(); pendingAsync = null; }
			if (pendingLevel != null) LoadLevelNow();
			Input.EndFrame();
		}

		static void RunInvokes()
		{
			foreach (GameObject go in LiveObjects())
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.invokes.Count == 0) continue;
					foreach (Invocation i in b.invokes.ToArray())
					{
						if (b.destroyed || Time.time < i.due || !b.invokes.Contains(i)) continue;
						if (i.rate < 0f) b.invokes.Remove(i);
						else i.due += Math.Max(i.rate, 0.0001f);
						if (b.gameObject.activeInHierarchy || i.rate < 0f) Call(b, i.method, null, false);
					}
				}
		}

		// --- destroy ---
		internal static void ScheduleDestroy(Object obj, float at)
		{
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, at));
		}

		static void DestroyDue()
		{
			foreach (KeyValuePair<Object, float> p in pendingDestroy.ToArray())
				if (p.Value <= Time.time)
				{
					pendingDestroy.Remove(p);
					if (p.Key) DestroyNow(p.Key);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				DestroyTree(go);
				return;
			}
			Component c = obj as Component;
			// Destroying a Transform only marks it destroyed here; Unity refuses and logs an error
			// instead.
			if (c == null || c is Transform) { obj.destroyed = true; return; }
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) Teardown(b);
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		static void Teardown(MonoBehaviour b)
		{
			foreach (Routine r in b.routines) r.done = true;
			if (b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable", null, false); }
			if (b.awoken) Call(b, "OnDestroy", null, false);
			b.invokes.Clear();
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform t in go.transform.AllBelow())
				foreach (Component c in t.gameObject.components.ToArray())
					if (c is MonoBehaviour && !c.destroyed) Teardown((MonoBehaviour)c);
			foreach (Transform t in go.transform.AllBelow())
			{
				foreach (Component c in t.gameObject.components) c.destroyed = true;
				t.gameObject.destroyed = true;
				live.Remove(t.gameObject);
			}
		}

		// --- levels ---
		static void LoadLevelNow()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in LiveObjects())
				if (go.transform.parent == null && !go.keep) DestroyTree(go);
			Application.loadedLevelName = level;
			if (EngineHost.BuildLevel != null)
			{
				try { EngineHost.BuildLevel(level); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		// --- Instantiate ---
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			GameObject srcGo = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			// An Object that is neither a GameObject nor a Component comes back as a fresh default
			// instance with nothing copied, where Unity's Instantiate copies it, such as a
			// Material's values.
			if (srcGo == null) return original == null ? null : (Object)Activator.CreateInstance(original.GetType(), true);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(srcGo, null, map);
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) CopyFields((Component)p.Key, (Component)p.Value, map);
			copy.name = srcGo.name + "(Clone)";
			copy.transform.localPosition = pos ?? srcGo.transform.localPosition;
			copy.transform.localRotation = rot ?? srcGo.transform.localRotation;
			if (copy.activeInHierarchy) Activated(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, false);
			go.destroyed = true;
			go.activeSelfFlag = src.activeSelfFlag;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			if (parent != null) { parent.children.Add(t); t.parentT = parent; }
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.Attach(go);
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, t, map);
			go.destroyed = false;
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields are copied as well as public ones; Unity copies only
					// serialized fields, so a private field without SerializeField starts from its
					// initializer in a Unity copy.
					if (f.IsNotSerialized || f.IsInitOnly && f.FieldType.IsGenericType) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			Behaviour b = src as Behaviour;
			if (b != null) ((Behaviour)dst).enabledFlag = b.enabledFlag;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = v as Array;
			if (a != null)
			{
				Array n = (Array)a.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			IList l = v as IList;
			if (l != null && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(Remap(e, map));
				return n;
			}
			return v;
		}
	}
}
