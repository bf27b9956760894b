/*
 * Shows the final or animated picture of a symbol ID through an iG_UISpriteAnimation on the same
 * object. The ID is looked up in the configured list. Then either a static sprite is set, or the
 * animation starts with that symbol's prefix. When the animation ends, the final sprite is
 * restored and the caller's callback runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class iG_UIResultSymbolHnd : MonoBehaviour {

	public delegate void cbFunc();

	[Serializable]
	public class resultSymbolInfo
	{
		public int ID;									//代表symbolID
		public bool isAnimation;						//是否有動畫(沒有的話直接用最後動畫的結果)
		public string SpriteName = string.Empty;						//最後圖片名稱
		public string AnimNamePreFix = string.Empty;					//播放動畫的preFix
	}

	public List<resultSymbolInfo> m_vecResSymbolInfo;		//存每個symbolID的處理方式
	private iG_UISpriteAnimation m_ani;
	private string m_szNowName;
	private cbFunc m_callback;
	
	
	
	
	
	
	//------
	void Awake () {
		if(m_vecResSymbolInfo.Count == 0){
			Debug.LogError("請先設定好所有的SymbolInfo到陣列中");
		}
		m_ani = gameObject.GetComponent<iG_UISpriteAnimation>();
		
	}
	
	void Start () {
		enabled = false;
	}

	public void unShow(){
		m_ani.enabled = false;
		m_ani.ResetToBeginning(false);
		gameObject.SetActive(false);
	}
	
	public void show(int symbolID, bool playAnim = false, bool bLoop = false, cbFunc callback = null){
		if(m_ani == null){
			m_ani = gameObject.GetComponent<iG_UISpriteAnimation>();
		}
		
		m_callback = callback;
		// The animation stays disabled unless the animated branch below turns it back on, so no
		// later frame overwrites a static sprite.
		m_ani.enabled = false;
		
		resultSymbolInfo rsInfo = null;
		// Fast path when the list position equals the ID; otherwise a linear search finds the
		// entry with that ID.
		if(symbolID < m_vecResSymbolInfo.Count){
			rsInfo = m_vecResSymbolInfo[symbolID];
		}
		if((rsInfo == null)||(rsInfo.ID != symbolID)){	//兩者設定順序不同時，都要取到對應ID的動畫設定
			int cnt = m_vecResSymbolInfo.Count;
			int tmpIdx = -1;
			for(int j=0; j<cnt ; ++j){
				if(m_vecResSymbolInfo[j].ID == symbolID){
					tmpIdx = j;
					break;
				}
			}
			if(tmpIdx != -1){
				rsInfo = m_vecResSymbolInfo[tmpIdx];
			}else{
				DebugConsole.LogError("指定的symbolID不在設定的資訊當中，請檢查resultSymbolHnd中的ID設定是否正確！");
				// An unknown ID shows nothing.
				return;
			}
		}
		
		if(!playAnim || !rsInfo.isAnimation){
			m_ani.ChangeSprite(rsInfo.SpriteName);
		}else{
			m_szNowName = rsInfo.SpriteName;
			// A different prefix rebuilds the frame list and resets the play range to the whole
			// list.
			m_ani.namePrefix = rsInfo.AnimNamePreFix;
			m_ani.ResetToBeginning(false);
			m_ani.loop = bLoop;
			m_ani.callWhenFinished = onSymbolAniEnd;
			m_ani.enabled = true;
		}
		gameObject.SetActive(true);
	}
	
	private void onSymbolAniEnd(){
		m_ani.ChangeSprite(m_szNowName);
		if(m_callback != null){
			m_callback();
		}
	}
}
