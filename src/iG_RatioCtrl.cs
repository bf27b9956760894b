/*
 * Converts between credits and cents using an integer ratio, either passed in or taken from the
 * shared Ratio once it is set. The int cast drops any fraction.
 */
using UnityEngine;

public class iG_RatioCtrl{
	private static iG_RatioCtrl m_Instance = new iG_RatioCtrl();
	public static iG_RatioCtrl Instance {
		get { return m_Instance;}
	}

	private int m_iRatio = -1; //-1表示還沒初始化

	public int Ratio{
		get{ return m_iRatio; }
		set{ m_iRatio = value; }
	}

	public int CreditToCent(float _credit, int ratio = -1){
		if(_credit == 0){return 0;}
		if(ratio == -1){
			if(m_iRatio == -1){
				Debug.LogError("請先設定幣值比");
			}else{
				ratio = m_iRatio;
			}
		}
		
		// Example: ratio 100 and 1.234 credits give 123 cents.
		return (int)(ratio * _credit);
	}
	
	public int CentToCredit(float _cent, int ratio = -1){
		
		if(_cent==0)
			return 0;
		
		if(ratio == -1){
			if(m_iRatio == -1){
				Debug.LogError("請先設定幣值比");
			}else{
				ratio = m_iRatio;
			}
		}
		// Example: 250 cents at ratio 100 give 2 credits.
		return (int)(_cent/ratio);
	}

	//-------------------------
	public static int creditToCent(float _credit, int ratio){
		return (int)(ratio * _credit);
	}
	
	public static int centToCredit(float _cent, int ratio){
		return (int)(_cent / ratio);
	}
	
}
