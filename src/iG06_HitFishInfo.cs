/*
 * Describes one fish a blast hit, sent by the client inside the blast request. The local server
 * uses only the fish index and serial ID, and index 24 sets player state 10 in the reply.
 */
using UnityEngine;
using System;
using System.Linq.Expressions;
using Gt2.Common;
using Gt2.Serialization;

/*
 * 爆炸打到的資訊用
 * */
public class iG06_HitFishInfo : Serializable {
	// 隸屬哪個主劇本ScriptID
	public int				m_iMainScriptID;
	// 隸屬哪個Group索引ID
	public int				m_iGroupIndexID;
	// 隸屬哪個LineID
	public int				m_iLineID;
	// 隸屬魚群資訊索引
	public int				m_iFishIndexID;
	// 隸屬魚種類ID
	public sbyte			m_cFishKind;
	// 隸屬什麼特殊獎ID
	public sbyte			m_cFishSpecialID;
	// 打到魚群總數的第幾隻魚IndexID
	public int				m_iFishNowHitIndexID;
	// 該魚種剩餘數量
	public int				m_iFishAliveNum;
	// 該魚在Client唯一的ID
	public int				m_iFishSerialID;
	
	public iG06_HitFishInfo() {
		
	}

	/// <summary>
	/// Nine fields in declaration order, two of them sbyte; the client's writer must use the same
	/// order and types, or every later field is misread.
	/// </summary>
	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(	() =>  this.m_iMainScriptID);
		info.AddValue<int>(	() =>  this.m_iGroupIndexID);
		info.AddValue<int>(	() =>  this.m_iLineID);
		info.AddValue<int>(	() =>  this.m_iFishIndexID);
		info.AddValue<sbyte>(	() =>  this.m_cFishKind);
		info.AddValue<sbyte>(	() =>  this.m_cFishSpecialID);
		info.AddValue<int>(	() =>  this.m_iFishNowHitIndexID);
		info.AddValue<int>(	() =>  this.m_iFishAliveNum);
		info.AddValue<int>(	() =>  this.m_iFishSerialID);
		
	}
	
	/// <summary>
	/// Multi-line debug text of every field.
	/// </summary>
	public string toString() {
		return 
				"\n" + "===== 被打到的魚資訊 =====" + "\n" + 
				"隸屬主劇本ScriptID = " + this.m_iMainScriptID + "\n" + 
				"隸屬Group索引ID = " + this.m_iGroupIndexID + "\n" + 
				"隸屬LineID = " + this.m_iLineID + "\n" + 
				"隸屬魚群資訊索引 = " + this.m_iFishIndexID + "\n" + 
				"隸屬魚種類ID = " + this.m_cFishKind + "\n" + 
				"隸屬什麼特殊獎ID = " + this.m_cFishSpecialID + "\n" + 
				"打到魚群總數的第幾隻魚IndexID = " + this.m_iFishNowHitIndexID + "\n" + 
				"該魚種剩餘數量 = " + this.m_iFishAliveNum + "\n" +
				"該魚在Client唯一的ID = " + this.m_iFishSerialID;
	}
}
