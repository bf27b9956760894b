using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Gt2.Common;
using Gt2.Serialization;

/*
 * A player's bets in a Monkey3D round.
 * */
public class iG04_BetInfo : Serializable {
	// The bet on each spot, in the odds list's order: 0..11 main game (people 1..4 x colour 1..3), 12..14 baccarat.
	public List<int>		m_vecBet;

	public iG04_BetInfo() {
		this.m_vecBet = new List<int>(new int[15]);
	}

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<List<int>>(	() =>  this.m_vecBet);
	}

	public string toString() {
		return iG_ArrayToString.toString(this.m_vecBet);
	}
}
