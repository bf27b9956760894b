using UnityEngine;

public class Aladdin_InfoBtm : MonoBehaviour 
{
	public GameObject m_Info;
	void Awake()
	{
		// Replaces any click handler already on this object, since onClick is assigned rather than
		// added to.
		UIEventListener.Get(gameObject).onClick = PicClick;
	}

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	private void PicClick(GameObject button)
	{
		Aladdin_GlobalResource.Instance.SoundMgr.Play(Aladdin_GlobalResource.Instance.SoundMgr.VOICE_CLICK_INFO);
		// This button only ever closes the info panel; toggling open and closed is done by the top
		// bar's info button in the main game.
		m_Info.SetActive(false);
	}
}
