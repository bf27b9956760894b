using UnityEngine;
using System;
using System.Linq.Expressions;
using Gt2.Common;
using Gt2.Serialization;

/*
 * Player seat info, as OK2_LocalSever fills it for GAME_INFO_ACK
 * */
public class iG06_PlayerInfo : Serializable {
	// Seat ID in the room
	public sbyte			m_cPlayerID;
	// Player name
	public string			m_vUserName;
	// Gun ID
	public sbyte			m_cGunID;
	// Bullet bet
	public int				m_iBet;
	// Last locked fish ID
	public sbyte			m_cSetLastFishID;
	// Money in cents
	public double			m_dMoney;
	// Credit
	public int				m_iCredit;
	
	public iG06_PlayerInfo() {
		
	}

	/// <summary>
	/// The wire order is the order OK2_LocalSever fills the fields in.
	/// </summary>
	public void GetObjectData(SerializationInfo info) {
		info.AddValue<sbyte>(	() =>  this.m_cPlayerID);
		info.AddValue<string>(	() =>  this.m_vUserName);
		info.AddValue<sbyte>(	() =>  this.m_cGunID);
		info.AddValue<int>(		() =>  this.m_iBet);
		info.AddValue<sbyte>(	() =>  this.m_cSetLastFishID);
		info.AddValue<double>(	() =>  this.m_dMoney);
		info.AddValue<int>(		() =>  this.m_iCredit);
	}
}
