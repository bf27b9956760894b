/*
 * Wraps a UISpriteAnimation on the same object. PlayAnimation restarts it from its first frame and
 * arms a check, so Update deactivates the object once the animation stops playing.
 */
using UnityEngine;

//符號特效
public class SymbolEffectlVersion00 : MonoBehaviour {


	private UISpriteAnimation m_AnimationScript;
	
	private bool bEnablePlay;

	// Use this for initialization
	void Awake () {
		bEnablePlay = false;
		m_AnimationScript = (UISpriteAnimation) gameObject.GetComponent("UISpriteAnimation");
	}
	
	void Start () {
	}

	void Update () {
		if ( bEnablePlay )
		{
			if( !IsPlaying() ){
				//播放完畢
				bEnablePlay = false;
				gameObject.SetActive( false );
			}
		}
	}

	public bool IsPlaying(){
		return m_AnimationScript.isPlaying;
	}

	public void setPause(){	//先暫停住狀態
		m_AnimationScript.Pause();	//暫停
	}

	public bool PlayAnimation(){

		if( IsPlaying() ){
			Debug.LogError( "PlayAnimation , IsPlaying = true !!! "+gameObject.name );
			return false ;
		}//end if

		m_AnimationScript.ResetToBeginning();	//強制需要播放，歸零
		m_AnimationScript.Pause();	//暫停
		m_AnimationScript.Play();	//開始播放

		// Update looks for the end only while this flag is set, so a sprite paused without
		// PlayAnimation stays visible.
		bEnablePlay = true;	//開啟自動偵測結束狀態播放
		return true ;

	}
}
