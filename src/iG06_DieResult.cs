/*
 * Wraps the dead-fish list so a blast reply can serialize it as one object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Gt2.Common;
using Gt2.Serialization;

/*
 * 已送爆炸結果時使用
 * */
public class iG06_DieResult : Serializable {
	
	public List<iG06_DieFishInfo> m_vecDieFishInfo;
	
	public iG06_DieResult() {
		this.m_vecDieFishInfo = new List<iG06_DieFishInfo>();
	}

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<List<iG06_DieFishInfo>>(	() =>  this.m_vecDieFishInfo);
	}
	
	public string toString() {
		string msg		= string.Empty;
		for (int i=0, amount=this.m_vecDieFishInfo.Count; i < amount; i++)
		{
			// Each entry is prefixed by its index, as in "0 : ", and followed by a newline.
			msg		= msg + "" + i + " : " + this.m_vecDieFishInfo[i].toString() + "\n";
		}
		
		return 
				"\n" + "===== 爆炸死亡資訊 =====" + "\n" + 
				msg;
	}
}
