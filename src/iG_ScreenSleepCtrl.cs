/*
 * Keeps the screen awake on demand. The push call sets the device to never sleep and cancels any
 * pending revert. The pop call restores the system sleep setting only after 120 seconds of real
 * time. A push while already awake, or a pop while not, does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iG_ScreenSleepCtrl : MonoBehaviour {
	private const int DEF_SLEEP_TIME = 120;

	private static iG_ScreenSleepCtrl m_Instance = null;
	private static bool m_bNeverSleep = false;


	public static iG_ScreenSleepCtrl Instance {
		get { return m_Instance;}
	}

	void Awake() {
		m_Instance = this;
		m_bNeverSleep = false;
	}
	
	// Use this for initialization
	void Start () {
		enabled = false;
	}

	public void PushScreenLockPrevent(){
		if(!m_bNeverSleep){
			StopCoroutine("RevertToSystemSetting");
			m_bNeverSleep = true;
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			DebugConsole.Log("set Never Sleep OK!");
		}
	}

	public void PopScreenLockPrevent(){
		if(m_bNeverSleep){
			m_bNeverSleep = false;
			StartCoroutine("RevertToSystemSetting");
			DebugConsole.Log("set to System Setting!");
		}
	}


	public IEnumerator RevertToSystemSetting() {
		// Uses real time since startup, so a paused or scaled game clock does not stretch the
		// wait.
		float waitUntil = Time.realtimeSinceStartup + DEF_SLEEP_TIME;
		while (Time.realtimeSinceStartup < waitUntil) {
			yield return null;
		}
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		DebugConsole.Log("-------------- set to System Setting OK! -----------------");
	}

}
