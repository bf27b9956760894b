using UnityEngine;
using System.Collections;

/// <summary>
/// Runs a callback with its data after a delay on the frame loop. call() returns the running
/// IEnumerator, which StopCoroutine can cancel.
/// </summary>
public class iG_AfterCall : MonoBehaviour
{
	public delegate void callback(object data);

	private static iG_AfterCall m_Instance;
	public static iG_AfterCall Instance {
		get {
			if (m_Instance == null)
				m_Instance = new GameObject("iG_AfterCall").AddComponent<iG_AfterCall>();
			return m_Instance;
		}
	}

	public IEnumerator call(float delay, callback cb, object data = null)
	{
		IEnumerator routine = this._wait(delay, cb, data);
		this.StartCoroutine(routine);
		return routine;
	}

	private IEnumerator _wait(float delay, callback cb, object data)
	{
		yield return new WaitForSeconds(delay);
		cb(data);
	}
}
