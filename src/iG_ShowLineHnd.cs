/*
 * Shows or hides single lines held in order in a list by zero-based index, and hides every active
 * line on clear.
 */
using System.Collections.Generic;
using UnityEngine;

public class iG_ShowLineHnd : MonoBehaviour {
	public List<GameObject> m_vecGoLine;			//由第1線開始


	//------
	void Awake () {
		if(m_vecGoLine.Count == 0){
			Debug.LogError("請將line照順序拖曳到List中!");
		}
	}
	
	void Start () {
		enabled = false;
	}

	public void ShowLine(int index, bool bShow=true){		//記得index從0開始
		if(m_vecGoLine[index] != null){
			m_vecGoLine[index].SetActive(bShow);
		}
	}

	public void clear(){
		int cnt = m_vecGoLine.Count;
		for(int i=0; i<cnt; i++){
			if(m_vecGoLine[i].activeInHierarchy){
				m_vecGoLine[i].SetActive(false);
			}
		}
	}
}
