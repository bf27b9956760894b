// Stand-in for the Unity engine (UnityEngine): GameObject, with its components, activation and lookups.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		Transform m_transform;

		/// <summary>
		/// Any string is accepted as a tag here, and CompareTag and the tag searches only compare
		/// strings. Unity throws when a tag that is not defined in the project's tag list is
		/// assigned.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (var t in components) AddComponent(t);
		}
		internal GameObject(string name, bool register)
		{
			this.name = name;
			m_transform = new Transform();
			Attach(m_transform);
			Host.Register(this);
		}

		internal void Attach(Component c)
		{
			c.m_gameObject = this;
			m_components.Add(c);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get { return !m_destroyed && m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		// Unity 4's shortcut
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool before = activeInHierarchy;
			m_activeSelf = value;
			if (before != activeInHierarchy)
			{
				if (before) Host.Deactivate(this); else Host.Activate(this);
			}
		}
		public void SetActiveRecursively(bool value)
		{
			foreach (Transform c in transform) c.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}

		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Host.Added(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return m_components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return m_components.FirstOrDefault(c => c.GetType().Name == type); }
		public T[] GetComponents<T>() { return m_components.OfType<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return m_components.Where(c => type.IsInstanceOfType(c)).ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var found = new List<Component>();
			Collect(type, includeInactive, found);
			return found.ToArray();
		}
		void Collect(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(m_components.Where(c => type.IsInstanceOfType(c)));
			foreach (Transform child in transform.m_children.ToList()) child.gameObject.Collect(type, includeInactive, found);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			// Every MonoBehaviour gets the message here, even while the object is inactive.
			// Unity's documentation says that messages are not sent to inactive objects.
			foreach (var c in m_components.OfType<MonoBehaviour>().ToList())
				received |= Host.CallMessage(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			// Each object in the tree is messaged with DontRequireReceiver, so RequireReceiver
			// never logs an error here. Unity logs one when no object in the tree has the method.
			SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
			foreach (Transform child in transform.m_children.ToList()) child.gameObject.BroadcastMessage(methodName, value, options);
		}

		// Find by name, or by path from a root ("Root/Child/Leaf"); only active objects are found.
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int cut = path.IndexOf('/');
				string root = cut < 0 ? path : path.Substring(0, cut);
				foreach (var go in Host.AllObjects().Where(o => o.transform.parent == null && o.name == root))
				{
					Transform t = cut < 0 ? go.transform : go.transform.Find(path.Substring(cut + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Host.AllObjects().FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return Host.AllObjects().FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.AllObjects().Where(o => o.tag == tag && o.activeInHierarchy).ToArray(); }
	}
}
