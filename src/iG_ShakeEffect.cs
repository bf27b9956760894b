using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shakes a transform by alternating its x and y offsets while the offset decays by 10% each frame.
/// </summary>
public class iG_ShakeEffect : MonoBehaviour {
	private static iG_ShakeEffect m_Instance;
	
	public static iG_ShakeEffect Instance {
		get{return m_Instance;}
	}
	
	private Transform m_tf;
	private Vector3 m_v3;
	private float m_fOffset;
	private int m_iTimes;
	private int m_iDoTimes;
	private List<float> m_vecOffset;
	
	//------------------------------------------


	void Awake(){
		m_Instance = this;
		m_tf = this.transform;
		m_v3 = Vector3.zero;
		m_fOffset = 0;
		m_vecOffset = new List<float>(){0,0};
	}
	void Start(){
		enabled = false;
	}
	
	void Update(){
		// Frames alternate between the x and y slots, and the sign flips every two frames, giving
		// the pattern x-, y-, x+, y+ ...
		m_vecOffset[m_iDoTimes%2] = (m_iDoTimes++%4<2)? -m_fOffset : m_fOffset;
		m_v3.x = m_vecOffset[0];
		m_v3.y = m_vecOffset[1];
		m_tf.localPosition = m_v3;
		
		m_fOffset *= 0.9f;	
		// A negative or zero times value shakes until the decayed offset drops to 0.1 or less.
		// Otherwise the shake ends after times*4+1 frames.
		if(m_iTimes <= 0){
			if(m_fOffset <= 0.1){
				_doEnd();
			}
		}else if(m_iDoTimes > ((m_iTimes<<2)+1)){
			_doEnd();
		}
	}
	
	/// <summary>
	/// If a shake is already running, bReturn keeps it and ignores this call. Otherwise the running
	/// shake is restarted with the new settings; a shake of another transform ends first, at zero.
	/// </summary>
	public void doShake(int times = -1, int offset = 2, bool bReturn = false, Transform shakeTf = null){
		if(enabled){
			if(bReturn){
				return;
			}else if(shakeTf != null && shakeTf != m_tf){
				_doEnd();
			}else{
				enabled = false;
			}
		}
		
		if(shakeTf!=null){
			m_tf = shakeTf;
		}
		m_iDoTimes = 0;
		m_fOffset = offset;
		m_iTimes = times;
		m_vecOffset[0]=0;
		m_vecOffset[1]=0;
		enabled = true;
	}
	
	private void _doEnd(){
		enabled = false;
		// Restores the borrowed transform's position before switching back to this object's
		// transform.
		m_tf.localPosition = Vector3.zero;
		if(m_tf != transform){
			m_tf = transform;
		}
	}
}
