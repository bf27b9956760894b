/*
 * State of the current main script, sent in game-info and script-update replies;
 * _Send_ScriptUpdate keeps the two sub-script lists paired by index, with one time entry per
 * sub-script ID.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Gt2.Common;
using Gt2.Serialization;

/*
 * 主劇本時間軸
 * */
public class iG06_MainScriptInfo : Serializable {
	// 主劇本ScriptID
	public int			m_iMainScriptID;
	// 主劇本ScriptFrame時間軸
	public int			m_iMainScriptFrame;
	// 主劇本背景、砲座、幸運轉盤、背景音樂ID
	public int			m_iMainScriptSceneID;
	// 子劇本ScriptID
	public List<int>	m_iSubScriptID;
	// 子劇本Script時間紀錄
	public List<int>	m_iSubScriptTimeRec;
	
	/// <summary>
	/// Both lists start empty so they can be serialized or cleared without a null check.
	/// </summary>
	public iG06_MainScriptInfo() {
		this.m_iSubScriptID		= new List<int>();
		this.m_iSubScriptTimeRec= new List<int>();
	}

	/// <summary>
	/// Three ints, then the two lists, in the order the client reads them.
	/// </summary>
	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(								() =>  this.m_iMainScriptID);
		info.AddValue<int>(								() =>  this.m_iMainScriptFrame);
		info.AddValue<int>(								() =>  this.m_iMainScriptSceneID);
		info.AddValue<List<int>>(							() =>  this.m_iSubScriptID);
		info.AddValue<List<int>>(							() =>  this.m_iSubScriptTimeRec);
		
	}
	
	public string toString() {
		return 
				"\n" + "===== 目前的主劇本狀況 =====" + "\n" + 
				"主劇本ScriptID = " + this.m_iMainScriptID + "\n" + 
				"主劇本ScriptFrame時間軸 = " + this.m_iMainScriptFrame + "\n" + 
				"主劇本背景ID = " + this.m_iMainScriptSceneID + "\n" + 
				"子劇本ScriptID = " + iG_ArrayToString.toString(this.m_iSubScriptID) + "\n" + 
				"子劇本Script時間紀錄 = " + iG_ArrayToString.toString(this.m_iSubScriptTimeRec);
	}
}
