/*
 * Carries the fish a blast hit; _Send_BlastAck reads it and builds one die entry per hit fish.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Gt2.Common;
using Gt2.Serialization;

/*
 * 送爆炸的結果時使用
 * */
public class iG06_BlastInfo : Serializable {
	// 被打到的魚資訊
	public List<iG06_HitFishInfo>	m_vecHitFishInfo;

	public iG06_BlastInfo() {
		this.m_vecHitFishInfo	= new List<iG06_HitFishInfo>();
	}

	public void GetObjectData(SerializationInfo info) {		
		info.AddValue<List<iG06_HitFishInfo>>(	() =>  this.m_vecHitFishInfo);
	}
	
	public string toString() {
		string vecHitFishInfo	= string.Empty;
		
		for (int i=0, amount=this.m_vecHitFishInfo.Count; i < amount; i++)
		{
			// Puts a comma between entries and none after the last; an empty list gives an empty
			// string.
			vecHitFishInfo		= vecHitFishInfo + this.m_vecHitFishInfo[i].toString() + ((i == amount-1) ? string.Empty : ", ");
		}
		
		return 
				"\n" + "===== 爆炸資訊 =====" + "\n" + 
				"被打到的魚資訊 = " + vecHitFishInfo;
	}
	
	public void clear()
	{
		this.m_vecHitFishInfo.Clear();
	}
}
