using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Gt2.Common;
using Gt2.Serialization;

/*
 * A Monkey3D round's drawing, sent with MONKEY3D_G2U_GAME_DRAWING.
 * */
public class iG04_PrizeInfo : Serializable {
	// prize type (Monkey3D_Protocol.MONKEY3D_ME_CHEAT 0..17)
	public sbyte			m_cPrizeType;
	// character 1..4: Wukong, Bajie, Wujing, Bull Demon King
	public sbyte			m_cSymbolPeople;
	// colour 1..3: red, green, yellow
	public sbyte			m_cSymbolColor;
	// light 0..23
	public sbyte			m_cPosition;
	// baccarat 0..2
	public sbyte			m_cBaccaratPrize;
	// the enemies of the battle (Monkey3D_Protocol.EM_POKER)
	public List<sbyte>		m_vecEnemySlot;

	public iG04_PrizeInfo() {

	}

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<sbyte>(		() =>  this.m_cPrizeType);
		info.AddValue<sbyte>(		() =>  this.m_cSymbolPeople);
		info.AddValue<sbyte>(		() =>  this.m_cSymbolColor);
		info.AddValue<sbyte>(		() =>  this.m_cPosition);
		info.AddValue<sbyte>(		() =>  this.m_cBaccaratPrize);
		info.AddValue<List<sbyte>>(	() =>  this.m_vecEnemySlot);
	}

	public string toString() {
		return
				"prize type = " + this.m_cPrizeType +
				", character = " + this.m_cSymbolPeople +
				", colour = " + this.m_cSymbolColor +
				", light = " + this.m_cPosition +
				", baccarat = " + this.m_cBaccaratPrize +
				", enemy = " + iG_ArrayToString.toString(this.m_vecEnemySlot);
	}
}
