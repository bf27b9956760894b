using System;
using System.Linq.Expressions;
using Gt2.Common;
using Gt2.Serialization;

/*
 * The Monkey3D theme's settings, sent with MONKEY3D_G2U_JOIN_LOBBY_COMPLETE.
 * */
public class iG04_ThemeInfo : Serializable {
	// betting time in seconds
	public int				m_iBetTime;
	// lowest money to enter
	public int				m_iMinGate;
	// highest money to enter
	public int				m_iMaxGate;
	// lowest total bet
	public int				m_iMinBet;
	// highest total bet
	public int				m_iMaxBet;
	// lowest bet on one main spot
	public int				m_iMainMinBet;
	// highest bet on one main spot
	public int				m_iMainMaxBet;
	// lowest baccarat bet
	public int				m_iBaccaratMinBet;
	// highest baccarat bet
	public int				m_iBaccaratMaxBet;
	// money per credit
	public int				m_iMoneyRatio;
	// rounds without a bet before the player is idle
	public int				m_iIdleRound;

	public iG04_ThemeInfo() {

	}

	public void GetObjectData(SerializationInfo info) {
		info.AddValue<int>(		() =>  this.m_iBetTime);
		info.AddValue<int>(		() =>  this.m_iMinGate);
		info.AddValue<int>(		() =>  this.m_iMaxGate);
		info.AddValue<int>(		() =>  this.m_iMinBet);
		info.AddValue<int>(		() =>  this.m_iMaxBet);
		info.AddValue<int>(		() =>  this.m_iMainMinBet);
		info.AddValue<int>(		() =>  this.m_iMainMaxBet);
		info.AddValue<int>(		() =>  this.m_iBaccaratMinBet);
		info.AddValue<int>(		() =>  this.m_iBaccaratMaxBet);
		info.AddValue<int>(		() =>  this.m_iMoneyRatio);
		info.AddValue<int>(		() =>  this.m_iIdleRound);
	}

	public string toString() {
		return
				"\n" + "===== theme settings =====" + "\n" +
				"bet time = " + this.m_iBetTime + "\n" +
				"gate = " + this.m_iMinGate + " ~ " + this.m_iMaxGate + "\n" +
				"bet = " + this.m_iMinBet + " ~ " + this.m_iMaxBet + "\n" +
				"main spot bet = " + this.m_iMainMinBet + " ~ " + this.m_iMainMaxBet + "\n" +
				"baccarat bet = " + this.m_iBaccaratMinBet + " ~ " + this.m_iBaccaratMaxBet + "\n" +
				"money ratio = " + this.m_iMoneyRatio + "\n" +
				"idle rounds = " + this.m_iIdleRound;
	}
}
