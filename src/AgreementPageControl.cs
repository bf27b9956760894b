using UnityEngine;

public class AgreementPageControl : MonoBehaviour {

	/// <summary>
	/// This is static, so it survives scene reloads: the page shows only on the first Awake in a
	/// process until Reset is called.
	/// </summary>
	private static bool m_bFirstLaunch = true;	//用於確認是否為第一次啟動

	void Awake(){
		if(m_bFirstLaunch){
			m_bFirstLaunch = false;
			gameObject.SetActive(true);
		}else{
			gameObject.SetActive(false);
		}
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void Reset(){
		m_bFirstLaunch = true;
	}

	public static void Disable(){
		m_bFirstLaunch = false;
	}
}
