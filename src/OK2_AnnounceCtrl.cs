/*
 * Shows or hides an announcement panel together with the shared background object. When the agree
 * button is clicked, both are hidden and then the optional m_onAgree callback runs.
 */
using UnityEngine;

public class OK2_AnnounceCtrl : MonoBehaviour {
	
	public delegate void cbFunc();

	public GameObject m_go;
	public UIButton m_btnAgree;
	public cbFunc m_onAgree;
	#region Unity API

	void Awake() 
	{
		if( m_btnAgree == null )
		{
			Debug.LogError( "m_btnAgree is null" );
		}

		UIEventListener.Get( m_btnAgree.gameObject ).onClick = onScrBtnClick;
	}

	// Use this for initialization
	void Start () 
	{
		// Disabling the component only stops Unity's per-frame calls; the click handler registered
		// in Awake still fires.
		this.enabled = false;
	}

	#endregion // Unity API

	#region Public Method

	public void show( bool bActive )
	{
		m_go.SetActive( bActive );
		OK2_GlobalResource.Instance.m_bk.SetActive(bActive);
	}

	private void onScrBtnClick( GameObject button ) 
	{
		show( false );
		if( m_onAgree != null )
		{
			m_onAgree();
		}
	}

	#endregion // Public Method

	#region Private Method
	#endregion // Private Method
}
