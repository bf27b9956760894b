using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Gt2.Common;
using Gt2.Serialization;

/*
 * Theme settings sent with JOIN_LOBBY_COMPLETE
 * */
public class iG06_ThemeSettings : Serializable {
	// Credit to cent ratio
	public int			m_iRatio;
	// Max bet; 0 selects the small odds tables
	public int			m_iMaxBet;
	public int			m_iMaxGate;
	public int			m_iMinGate;
	// Bets the player can choose
	public List<int>	m_vecCreditBetRange;
	// Odds range of each fish type, small and big tables
	public List<int>	m_vecFishOddsTableSmallMin;
	public List<int>	m_vecFishOddsTableSmallMax;
	public List<int>	m_vecFishOddsTableBigMin;
	public List<int>	m_vecFishOddsTableBigMax;
	
	/// <summary>
	/// The lists are created here so serialisation never meets a null list.
	/// </summary>
	public iG06_ThemeSettings() {
		this.m_vecCreditBetRange		= new List<int>();
		this.m_vecFishOddsTableSmallMin	= new List<int>();
		this.m_vecFishOddsTableSmallMax	= new List<int>();
		this.m_vecFishOddsTableBigMin	= new List<int>();
		this.m_vecFishOddsTableBigMax	= new List<int>();
	}

	/// <summary>
	/// The wire order is the order OK2_LocalSever fills the fields in.
	/// </summary>
	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(			() =>  this.m_iRatio);
		info.AddValue<int>(			() =>  this.m_iMaxBet);
		info.AddValue<int>(			() =>  this.m_iMaxGate);
		info.AddValue<int>(			() =>  this.m_iMinGate);
		info.AddValue<List<int>>(	() =>  this.m_vecCreditBetRange);
		info.AddValue<List<int>>(	() =>  this.m_vecFishOddsTableSmallMin);
		info.AddValue<List<int>>(	() =>  this.m_vecFishOddsTableSmallMax);
		info.AddValue<List<int>>(	() =>  this.m_vecFishOddsTableBigMin);
		info.AddValue<List<int>>(	() =>  this.m_vecFishOddsTableBigMax);
	}
}
