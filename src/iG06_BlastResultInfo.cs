/*
 * Reply body for a blast, holding seat, bet, bullet, state, rush fields and the dead-fish list,
 * serialized in the field order of GetObjectData.
 */
using UnityEngine;
using System;
using System.Linq.Expressions;
using Gt2.Common;
using Gt2.Serialization;

/*
 * 封包送出結果使用 - iG06_BlastInfo 用
 * */
public class iG06_BlastResultInfo : Serializable {
	// 自己房間坐位ID
	public sbyte			m_cPlayerID;
	// 子彈金額
	public int				m_iBet;
	// 子彈編號
	public int				m_iBulletID;
	// 子彈屬性
	public sbyte			m_cBulletProperty;
	// 玩家目前狀態
	public int				m_iPlayerState;
	 // 打到風暴增加秒數
	public int				m_iRushTime;
	 // 打到風暴增加倍數
	public int				m_iRushOdds;
	// 死亡的魚訊息
	public iG06_DieResult	m_sDieResult;
	
	/// <summary>
	/// Creates the die result so that serialization and toString have an object even when no fish
	/// died.
	/// </summary>
	public iG06_BlastResultInfo() {
		this.m_sDieResult =	new iG06_DieResult();
	}

	/// <summary>
	/// The order of these calls fixes the wire layout; the client must read fields in the same
	/// order, with the die result last.
	/// </summary>
	public void GetObjectData(SerializationInfo info) {
		info.AddValue<sbyte>(	() =>  this.m_cPlayerID);
		info.AddValue<int>(		() =>  this.m_iBet);
		info.AddValue<int>(		() =>  this.m_iBulletID);
		info.AddValue<sbyte>(	() =>  this.m_cBulletProperty);
		info.AddValue<int>(		() =>  this.m_iPlayerState);
		info.AddValue<int>(		() =>  this.m_iRushTime);
		info.AddValue<int>(		() =>  this.m_iRushOdds);
		info.AddValue<iG06_DieResult>(		() =>  this.m_sDieResult);
	}
	
	public string toString() {
		return
				"\n" + "===== 爆炸結果資訊 =====" + "\n\n" + 
				"自己房間坐位ID = " + this.m_cPlayerID + "\n" + 
				"子彈金額 = " + this.m_iBet + "\n" + 
				"子彈隸屬ID = " + this.m_iBulletID + "\n" + 
				"子彈屬性 = " + this.m_cBulletProperty + "\n" + 
				"玩家目前子彈狀態 = " + this.m_iPlayerState + "\n" + 
				"烈焰風暴打到加時間 = " + this.m_iRushTime + "\n" + 
				"烈焰風暴打到加倍數 = " + this.m_iRushOdds + "\n" + 
				"爆炸死亡資訊 = " + this.m_sDieResult.toString();
	}
}
