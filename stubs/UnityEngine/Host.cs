// Stand-in for the Unity engine (UnityEngine): the player loop on simulated time. The host (the example or a
// test) builds a scene between BeginScene and EndScene, then steps frames of 1/30 s with Step or Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 1f / 30f;

		internal class Invocation { public string method; public float at; public float rate; }

		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly HashSet<Component> s_awoken = new HashSet<Component>();
		static readonly HashSet<MonoBehaviour> s_started = new HashSet<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> s_toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
		static int s_loading;
		static float s_fixedTime;

		/// <summary>Called after each frame's LateUpdate, for the host's own work (e.g. the network stand-in).</summary>
		public static event Action FrameEnded;

		/// <summary>Clears the scene and the clock, for a new run.</summary>
		public static void Reset()
		{
			// The old scene's objects count as destroyed (== null), so lazy singletons make new ones.
			foreach (var go in s_objects) { go.m_destroyed = true; foreach (var c in go.m_components) c.m_destroyed = true; }
			s_objects.Clear(); s_behaviours.Clear(); s_awoken.Clear(); s_started.Clear(); s_toDestroy.Clear();
			s_loading = 0; s_fixedTime = 0; FrameEnded = null;
			Time.Reset();
			Input.Reset();
		}

		/// <summary>While a scene is built its components are not woken, so that their fields can be set first.</summary>
		public static void BeginScene() { s_loading++; }
		public static void EndScene()
		{
			if (--s_loading > 0) return;
			foreach (var go in s_objects.Where(o => o.transform.parent == null).ToList())
				if (go.activeInHierarchy) Activate(go);
		}

		public static void Run(float seconds)
		{
			int frames = Mathf.RoundToInt(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Step();
		}

		public static void Step()
		{
			Time.Advance(FrameTime);
			foreach (var mb in Live())
				if (!s_started.Contains(mb)) { s_started.Add(mb); Call(mb, "Start"); }
			for (s_fixedTime += FrameTime; s_fixedTime >= Time.fixedDeltaTime; s_fixedTime -= Time.fixedDeltaTime)
				foreach (var mb in Live()) Call(mb, "FixedUpdate");
			foreach (var mb in Live()) Call(mb, "Update");
			foreach (var mb in s_behaviours.ToList())
			{
				RunInvokes(mb);
				foreach (var c in mb.m_coroutines.ToList()) Resume(c);
			}
			foreach (var mb in Live()) Call(mb, "LateUpdate");
			FrameEnded?.Invoke();
			foreach (var d in s_toDestroy.Where(d => d.Value <= Time.time + 0.0001f).ToList())
			{
				s_toDestroy.Remove(d);
				DestroyNow(d.Key);
			}
			Input.EndFrame();
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return s_behaviours.ToList().Where(mb => !mb.m_destroyed && mb.enabled && mb.gameObject.activeInHierarchy && s_awoken.Contains(mb));
		}

		internal static IEnumerable<GameObject> AllObjects() { return s_objects.Where(o => !o.m_destroyed); }
		internal static void Register(GameObject go) { s_objects.Add(go); }
		internal static bool Awoken(Component c) { return s_awoken.Contains(c); }

		// A copied behaviour joins the loop; Instantiate wakes it once its fields are copied.
		internal static void Track(MonoBehaviour mb) { s_behaviours.Add(mb); }

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour mb) s_behaviours.Add(mb);
			if (s_loading == 0 && c.gameObject.activeInHierarchy) Wake(c);
		}

		static void Wake(Component c)
		{
			if (!s_awoken.Contains(c)) { s_awoken.Add(c); Call(c, "Awake"); }
			if (c is Behaviour b && b.enabled && !c.m_destroyed && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
		}

		// The object has become active in the hierarchy: wake its components and its active children's.
		internal static void Activate(GameObject go)
		{
			if (s_loading > 0) return;
			foreach (var c in go.m_components.ToList()) if (go.activeInHierarchy) Wake(c);
			foreach (Transform child in go.transform.m_children.ToList())
				if (child.gameObject.activeSelf) Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Transform child in go.transform.m_children.ToList())
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
			foreach (var c in go.m_components.ToList())
			{
				if (c is MonoBehaviour mb) foreach (var co in mb.m_coroutines.ToList()) co.Stop();
				if (c is Behaviour b && b.enabled && s_awoken.Contains(c)) Call(c, "OnDisable");
			}
		}

		internal static void ScheduleDestroy(Object obj, float at) { s_toDestroy.Add(new KeyValuePair<Object, float>(obj, at)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				DestroyTree(go);
				if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
				go.transform.m_parent = null;
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy && s_awoken.Contains(c)) Call(c, "OnDisable");
				Forget(c);
				c.gameObject.m_components.Remove(c);
			}
			else obj.m_destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.m_children.ToList()) DestroyTree(child.gameObject);
			foreach (var c in go.m_components.ToList()) Forget(c);
			go.m_destroyed = true;
			s_objects.Remove(go);
		}

		static void Forget(Component c)
		{
			if (s_awoken.Contains(c)) Call(c, "OnDestroy");
			c.m_destroyed = true;
			if (c is MonoBehaviour mb)
			{
				foreach (var co in mb.m_coroutines.ToList()) co.Stop();
				mb.m_invokes.Clear();
				s_behaviours.Remove(mb);
				s_started.Remove(mb);
			}
			s_awoken.Remove(c);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (s_methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return s_methods[key] = m;
		}

		// Calls a Unity message (Awake, Start, Update, ...) as Unity does: an exception is logged and the loop goes on.
		internal static void Call(Component c, string message)
		{
			MethodInfo m = FindMethod(c.GetType(), message);
			if (m == null || m.GetParameters().Length != 0) return;
			try
			{
				object r = m.Invoke(c, null);
				// Any message that returns IEnumerator is run as a coroutine here, Awake and
				// Update included. Unity does this only for some messages, such as Start, and
				// documents that Awake cannot act as a coroutine.
				if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
		}

		internal static bool CallMessage(MonoBehaviour c, string message, object value)
		{
			MethodInfo m = FindMethod(c.GetType(), message);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
				if (r is IEnumerator e) c.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
			return true;
		}

		static void RunInvokes(MonoBehaviour mb)
		{
			foreach (var inv in mb.m_invokes.ToList())
			{
				if (inv.at > Time.time + 0.0001f || !mb.m_invokes.Contains(inv)) continue;
				if (inv.rate < 0) mb.m_invokes.Remove(inv); else inv.at += Math.Max(inv.rate, FrameTime);
				CallMessage(mb, inv.method, null);
			}
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var co = new Coroutine { m_owner = owner, m_routine = routine, m_methodName = methodName };
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				co.m_done = true;
				return co;
			}
			co.m_stack.Push(routine);
			owner.m_coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Resume(Coroutine co)
		{
			if (co.m_done || co.m_frame == Time.frameCount) return;
			object w = co.m_wait;
			// Only an unexpired WaitForSeconds or an unfinished yielded Coroutine holds a
			// coroutine back. Any other yielded value, including WaitForEndOfFrame and
			// WaitForFixedUpdate, resumes in this pass, after Update, on the frame after it
			// yielded.
			if (w is WaitForSeconds && co.m_resumeAt > Time.time + 0.0001f) return;
			if (w is Coroutine other && !other.m_done) return;
			Advance(co);
		}

		static void Advance(Coroutine co)
		{
			co.m_frame = Time.frameCount;
			while (!co.m_done)
			{
				IEnumerator top = co.m_stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); co.Stop(); return; }
				if (co.m_done) return;
				if (!more)
				{
					co.m_stack.Pop();
					if (co.m_stack.Count == 0) { co.Stop(); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.m_stack.Push(nested); continue; }
				co.m_wait = y;
				if (y is WaitForSeconds ws) co.m_resumeAt = Time.time + ws.m_seconds;
				return;
			}
		}
	}
}
