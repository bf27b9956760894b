/*
 * Shows an info panel made of pages, one visible at a time, with previous and next buttons that
 * wrap around. Clear hides the whole panel and returns to the first page.
 */
using System.Collections.Generic;
using UnityEngine;

public class iG_ShowInfoHnd : MonoBehaviour {
	public GameObject m_goInfo;							//包含info及倒數的GameObject
	public List<GameObject> m_vecGoPage;				//顯示info的GameObject群

	private int m_iTotalPage;
	private int m_iNowPage;



	//-------------------

	void Awake(){
		if(m_goInfo == null){
			Debug.LogError("請先將包含整個info顯示的GameObject拉進來!");
		}
		if(m_vecGoPage.Count == 0){
			Debug.LogError("請先將切換顯示info頁面的GameObject拉進來!");
		}

		// The page count is read once here, so pages added to the list later are never shown.
		m_iTotalPage = m_vecGoPage.Count;
		m_iNowPage = 0;

	}
	
	void Start () {
		enabled = false;
	}
	
	public void show(){
		showPage(0);
	}

	public void clear(){
		m_iNowPage = 0;
		if(m_goInfo != null){
			m_goInfo.SetActive(false);
		}
	}

	//-------------------
	
	private void showPage(int page){
		m_iNowPage = page;
		for(int i=0; i<m_iTotalPage; i++){
			GameObject go = m_vecGoPage[i];
			if(i == page){
				go.SetActive(true);
			}else{
				go.SetActive(false);
			}
		}
		if(!m_goInfo.activeInHierarchy){
			m_goInfo.SetActive(true);
		}
	}

	private void changePage(int offset){
		int page = m_iNowPage + offset;
		// Wraps at both ends: with 3 pages, previous from page 0 shows page 2, and next from page
		// 2 shows page 0.
		if(page < 0){
			page = m_iTotalPage - 1;
		}
		if(page >= m_iTotalPage){
			page = 0;
		}
		showPage(page);
	}

	public void onReturnClick(){
		clear();
	}

	public void onPrePage(){
		changePage(-1);
	}

	public void onNextPage(){
		changePage(1);
	}

}
