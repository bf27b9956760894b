/*
 * Highlights the winning positions of a line with a restarted frame effect and a result symbol.
 * Subclasses fill the per-line table in init, which Awake calls. Each table entry maps the line's
 * positions to frames, symbols and indexes into the main face list. Each show call clears
 * everything first unless told not to, so several lines can be shown together.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class iG_ShowResultGridHnd : MonoBehaviour {
	[Serializable]
	public class lineGrid
	{
		public List<int> m_vecMainFaceIndex;					//當前線需報獎的mainFaceIndex(從左排到右)
		public List<ParticleAnimationEffect> m_vecFrame;		//排列出來的報獎框
		public List<iG_UIResultSymbolHnd> m_vecSymbol;			//排出出來的報獎ResultSymbol
	}

	public List<ParticleAnimationEffect> m_vecEffectFrame;		//全部的frame
	public List<iG_UIResultSymbolHnd> m_vecResultSymbol;		//全部的resultSymbol
	protected List<lineGrid> m_vecLineGrid;						//存每一線所要顯示的frame/resultSymbol (必須呼叫init來初始化內容)
	


	//------
	protected virtual void Awake () {
		if(m_vecEffectFrame.Count == 0){
			Debug.LogError("請先依照順序設定所有的frame進陣列(順序跟server設定的mainFace順序一樣)");
		}
		if(m_vecResultSymbol.Count == 0){
			Debug.LogError("請先依照順序設定所有報獎Symbol進陣列(順序跟server設定的mainFace順序一樣)");
		}

		init();
	}
	
	protected virtual void Start () {
		enabled = false;
	}

	protected virtual void init(){}

	public void clear(){
		int cnt = m_vecEffectFrame.Count;
		for(int i=0; i<cnt; i++){
			m_vecEffectFrame[i].Stop();
			// Symbols are indexed by the frame count, so both lists are expected to be the same
			// length.
			m_vecResultSymbol[i].unShow();
		}
	}

	public void showLineGrid(int lineIndex, List<byte> vecResult, List<int> mainFace, bool playAnim = false, bool bNotClear = false){
		lineGrid line = m_vecLineGrid[lineIndex];
		List<ParticleAnimationEffect> frame = line.m_vecFrame;
		List<iG_UIResultSymbolHnd> symbol = line.m_vecSymbol;
		if(!bNotClear){
			clear();
		}
		int len = frame.Count;
		for(int i=0;i<len;i++){
			if(vecResult[i] == 1){
				frame[i].Stop();
				// Stop comes first because Play restarts the effect only when its animation is not
				// playing.
				frame[i].Play();
				// Example: m_vecMainFaceIndex {0, 6, 12} and vecResult {1, 1, 0} light positions 0
				// and 1, showing symbol IDs mainFace[0] and mainFace[6].
				symbol[i].show(mainFace[line.m_vecMainFaceIndex[i]], playAnim);
			}
		}
	}

	public void showLineFrame(int lineIndex, List<int> vecResult, bool bNotClear = false){
		lineGrid line = m_vecLineGrid[lineIndex];
		List<ParticleAnimationEffect> frame = line.m_vecFrame;
		if(!bNotClear){
			clear();
		}
		int len = frame.Count;
		for(int i=0;i<len;i++){
			if(vecResult[i] == 1){
				frame[i].Stop();
				frame[i].Play();
			}
		}
	}

	public void showLineResultSymbol(int lineIndex, List<int> vecResult, List<int> mainFace, bool playAnim = false, bool bNotClear = false){
		lineGrid line = m_vecLineGrid[lineIndex];
		List<iG_UIResultSymbolHnd> symbol = line.m_vecSymbol;
		if(!bNotClear){
			clear();
		}
		int len = symbol.Count;
		for(int i=0;i<len;i++){
			if(vecResult[i] == 1){
				symbol[i].show(mainFace[line.m_vecMainFaceIndex[i]], playAnim);
			}
		}
	}


}
