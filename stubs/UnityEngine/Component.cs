// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour with coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		public bool CompareTag(string t) { return m_gameObject.CompareTag(t); }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
		public Component GetComponentInChildren(Type type) { return m_gameObject.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_gameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_gameObject.BroadcastMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (m_gameObject != null && m_gameObject.activeInHierarchy && Host.Awoken(this))
					Host.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return m_enabled && m_gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();
		internal readonly List<Host.Invocation> m_invokes = new List<Host.Invocation>();
		public bool useGUILayout = true;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		/// <summary>
		/// When no method has this name, m is null and the Invoke call throws a
		/// NullReferenceException here. Unity instead logs an error that the coroutine couldn't be
		/// started.
		/// </summary>
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Host.FindMethod(GetType(), methodName);
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return Host.Start(this, routine, methodName);
		}
		public void StopCoroutine(IEnumerator routine) { foreach (var c in m_coroutines.Where(c => c.m_routine == routine).ToList()) c.Stop(); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void StopCoroutine(string methodName) { foreach (var c in m_coroutines.Where(c => c.m_methodName == methodName).ToList()) c.Stop(); }
		public void StopAllCoroutines() { foreach (var c in m_coroutines.ToList()) c.Stop(); }

		public void Invoke(string methodName, float time) { m_invokes.Add(new Host.Invocation { method = methodName, at = Time.time + time, rate = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { m_invokes.Add(new Host.Invocation { method = methodName, at = Time.time + time, rate = repeatRate }); }
		public void CancelInvoke() { m_invokes.Clear(); }
		public void CancelInvoke(string methodName) { m_invokes.RemoveAll(i => i.method == methodName); }
		public bool IsInvoking() { return m_invokes.Count > 0; }
		public bool IsInvoking(string methodName) { return m_invokes.Any(i => i.method == methodName); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_methodName;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal object m_wait;
		internal float m_resumeAt;
		internal int m_frame = -1;
		internal bool m_done;

		internal void Stop()
		{
			m_done = true;
			m_owner.m_coroutines.Remove(this);
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}
	/// <summary>
	/// A coroutine that yields this is treated like one yielding null here: it resumes in the next
	/// frame's coroutine pass, after Update. Unity resumes it at the end of the same frame, after
	/// rendering.
	/// </summary>
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	/// <summary>
	/// This is also treated like null here, so the coroutine resumes after the next frame's Update.
	/// Unity resumes it right after the next FixedUpdate.
	/// </summary>
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
}
