using UnityEngine;


//有使用特效動畫的符號所放置的位置
public class SymbolEffectGroupCtrlVersion00 : MonoBehaviour {

	public GameObject [] goEffectGroupData ;	//特效陣列

	// Use this for initialization
	void Start () {	}
	
	// Update is called once per frame
	void Update () {	}


	public void HideAllEffectSprite(){		//隱藏之前的設定
		for(int i=0 ; i<goEffectGroupData.Length ; i++)
		   goEffectGroupData[i].SetActive(false) ;
	}

	/// <summary>
	/// Shows one effect and restarts its animation. An out-of-range index is logged and ignored.
	/// </summary>
	public void setEffectDisplay(int nIndex){
		if( (nIndex<0) || (nIndex>=goEffectGroupData.Length) ){
			Debug.LogError( "setEffectDisplay , nIndex = "+nIndex+" , Error !!!" );
			return ;
		}

		//設定顯示
		goEffectGroupData[nIndex].SetActive( true );	//開啟顯示

		//暫停動畫
		SymbolEffectlVersion00 effect= (SymbolEffectlVersion00) goEffectGroupData[nIndex].GetComponent("SymbolEffectlVersion00") ;
		// Pausing first makes IsPlaying false, so PlayAnimation does not reject the restart.
		effect.setPause();
		effect.PlayAnimation();
	}

}
