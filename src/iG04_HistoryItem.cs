using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Gt2.Common;
using Gt2.Serialization;

/*
 * One past round's drawing (Monkey3D).
 * */
public class iG04_HistoryItem : Serializable {
	// prize type (Monkey3D_Protocol.MONKEY3D_ME_CHEAT 0..17)
	public sbyte			m_cPrizeType;
	// character 1..4: Wukong, Bajie, Wujing, Bull Demon King
	public sbyte			m_cSymbolPeople;
	// colour 1..3: red, green, yellow
	public sbyte			m_cSymbolColor;
	// light 0..23
	public sbyte			m_cPosition;
	// the 24 lights, 1 where hit
	public List<sbyte>		m_vecHitLight;
	// baccarat 0..2
	public sbyte			m_cBaccaratPrize;

	public iG04_HistoryItem() {

	}

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<sbyte>(		() =>  this.m_cPrizeType);
		info.AddValue<sbyte>(		() =>  this.m_cSymbolPeople);
		info.AddValue<sbyte>(		() =>  this.m_cSymbolColor);
		info.AddValue<sbyte>(		() =>  this.m_cPosition);
		info.AddValue<List<sbyte>>(	() =>  this.m_vecHitLight);
		info.AddValue<sbyte>(		() =>  this.m_cBaccaratPrize);
	}

	public string toString() {
		return "{" + this.m_cPrizeType + "," + this.m_cSymbolPeople + "," + this.m_cSymbolColor + "," + this.m_cPosition + "," + this.m_cBaccaratPrize + "}";
	}
}
