// Stand-in for UnityEngine.GameObject: components, active flags, tags, layers, Find and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keep;
		internal bool isPrefab;
		Transform trans;

		/// <summary>
		/// Any string is stored here, while Unity's tag setter throws for a tag that is not
		/// defined.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any int is stored here, while Unity's layer setter accepts only 0 to 31.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			isPrefab = prefab;
			trans = new Transform();
			trans.Attach(this);
			components.Add(trans);
			if (!prefab) Engine.Register(this);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelfFlag && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); }
		}

		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (isPrefab) return;
			if (was && !activeInHierarchy) Engine.Deactivated(this);
			else if (!was && activeInHierarchy) Engine.Activated(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.type) == null) AddComponent(req.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			if (!isPrefab) Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed) list.Add(c as T);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			foreach (Transform t in trans.AllBelow())
				if (t.gameObject.activeInHierarchy || isPrefab)
				{
					T c = t.gameObject.GetComponent<T>();
					if (c != null) return c;
				}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : class { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
		{
			List<T> list = new List<T>();
			foreach (Transform t in trans.AllBelow())
				if (includeInactive || isPrefab || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents<T>());
			return list.ToArray();
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			for (Transform t = trans; t != null; t = t.parent) any |= Engine.Send(t.gameObject, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					t = t.parent;
					ok = t != null && t.name == parts[i];
				}
				if (ok && (!name.StartsWith("/") || t.parent == null)) return go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.LiveObjects())
				if (go.activeInHierarchy && go.tag == tag) list.Add(go);
			return list.ToArray();
		}
	}
}
