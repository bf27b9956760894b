/*
 * One dead fish in a blast reply; the local server copies index and serial ID from the hit fish
 * and fixes the win at 100 and the odds at 10.
 */
using UnityEngine;
using System;
using System.Linq.Expressions;
using Gt2.Common;
using Gt2.Serialization;

/*
 * 被打到的魚資訊
 * */
public class iG06_DieFishInfo : Serializable {
	// 被打到魚種相關訊息索引
	public int				m_iFishIndexID;
	// 魚目前正死亡相對獲得分數
	public int				m_iFishNowDieNowWin;
	// 魚帶的倍數
	public int				m_iFishNowOdds;
	// 魚的SID
	public int				m_iFishSerialID;

	public iG06_DieFishInfo() {
	}

	/// <summary>
	/// Four ints written in declaration order, which the client must read back in the same order.
	/// </summary>
	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(	() =>  this.m_iFishIndexID);
		info.AddValue<int>(	() =>  this.m_iFishNowDieNowWin);
		info.AddValue<int>(	() =>  this.m_iFishNowOdds);
		info.AddValue<int>(	() =>  this.m_iFishSerialID);
		
	}
	
	public string toString() {
		return
				"\n" + "===== 被打到的魚資訊 =====" + "\n" + 
				"隸屬魚群資訊索引 = " + this.m_iFishIndexID + "\n" + 
				"魚目前正死亡相對獲得分數 = " + this.m_iFishNowDieNowWin + "\n" + 
				"魚帶的倍數 = " + this.m_iFishNowOdds + "\n" + 
				"魚的SID = " + this.m_iFishSerialID;
	}
}
