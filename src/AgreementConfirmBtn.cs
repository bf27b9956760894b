using UnityEngine;

public class AgreementConfirmBtn : MonoBehaviour {

	public GameObject m_agreementPage;
	public AudioClip m_clicked_sound;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The click sound plays only when the page reference is set.
	/// </summary>
	void OnClick(){
		if(m_agreementPage != null){
			m_agreementPage.SetActive(false);
			if(m_clicked_sound != null && GameEngine.Instance() != null){
				GameEngine.Instance().PlaySound(m_clicked_sound);
			}
		}
	}
}
