/*
 * Decodes each server command for African Wildlife. OnRecv maps the command type to a reader,
 * which deserializes the payload with ReadObject, writes its fields into the static
 * Africa_GameData, and only then invokes the matching delegate, so a listener reads the new
 * values. The bonus acks share one reader and the jackpot acks another; the delegate passed in
 * decides which listeners hear each. Join completion also hooks up the sender before its delegate
 * fires. Types with no case, such as the REQ values, are only logged, with no read and no
 * callback.
 */
using Gt2.Common;
using AfricanWildlife;

/// <summary>
/// Reads the server's commands into Africa_GameData, then fires the delegate of each.
/// </summary>
public class Africa_Join_Recv
{
	private static Africa_Join_Recv m_Instance = new Africa_Join_Recv();
	public static Africa_Join_Recv Instance
	{
		get { return m_Instance; }
	}

	/// <summary>
	/// Delegates are multicast, so several listeners can add or remove themselves with += and -=; a
	/// null field means nobody listens and the call is skipped.
	/// </summary>
	public delegate void dgCallback();
	public delegate void dgJpCallback(iG17_JpInfo info);

	public dgCallback dgJoinLobbyComplete;
	public dgCallback dgSpinAck;
	public dgCallback dgSpinSettleAck;
	public dgCallback dgCheatAck;
	public dgCallback dgBonusStartAck;
	public dgCallback dgBonusStartSettleAck;
	public dgCallback dgBonusSpinAck;
	public dgCallback dgBonusSettleAck;
	public dgJpCallback dgJPStartAck;
	public dgJpCallback dgJPSpinAck;
	public dgJpCallback dgJPSettleAck;
	public dgJpCallback dgBroadcastJPAck;

	public void OnRecv(Command cmd)
	{
		Africa_Client.Protocol type = (Africa_Client.Protocol)cmd.type;
		DebugConsole.Log("Africa recv " + type, DebugConsole.MessageType.INPUT);
		switch (type)
		{
			case Africa_Client.Protocol.JOIN_LOBBY_COMPLETE:	Recv_JoinLobbyComplete(cmd); break;
			case Africa_Client.Protocol.SPIN_ACK:				Recv_SpinAck(cmd); break;
			case Africa_Client.Protocol.SPIN_SETTLE_ACK:		Recv_SpinSettleAck(cmd); break;
			case Africa_Client.Protocol.BONUS_START_ACK:		Recv_Bonus(cmd, false, dgBonusStartAck); break;
			case Africa_Client.Protocol.BONUS_START_SETTLE_ACK:	Recv_Bonus(cmd, false, dgBonusStartSettleAck); break;
			case Africa_Client.Protocol.BONUS_SPIN_ACK:			Recv_Bonus(cmd, true, dgBonusSpinAck); break;
			case Africa_Client.Protocol.BONUS_SETTLE_ACK:		Recv_Bonus(cmd, true, dgBonusSettleAck); break;
			case Africa_Client.Protocol.JP_START_ACK:			Recv_JP(cmd, dgJPStartAck); break;
			case Africa_Client.Protocol.JP_SPIN_ACK:			Recv_JP(cmd, dgJPSpinAck); break;
			case Africa_Client.Protocol.JP_SETTLE_ACK:			Recv_JP(cmd, dgJPSettleAck); break;
			case Africa_Client.Protocol.JP_BROADCAST:			Recv_JP(cmd, dgBroadcastJPAck); break;
		}
	}

	void Recv_JoinLobbyComplete(Command cmd)
	{
		iG17_JoinInfo info = cmd.ReadObject<iG17_JoinInfo>();
		Africa_GameData.m_themeSetting		= info.m_themeSetting;
		Africa_GameData.m_gameSetting		= info.m_gameSetting;
		Africa_GameData.m_ReelInfo			= info.m_ReelInfo;
		Africa_GameData.m_vecMainReelFace	= info.m_vecMainReelFace;
		Africa_GameData.m_recoverData		= info.m_recoverData;
		Africa_GameData.m_curJPBoardValues	= info.m_curJPBoardValues;
		// A resumed bonus goes on from its saved stage and tries.
		Africa_GameData.m_iCurBonusLevel		= info.m_recoverData.m_iCurBonusLevel;
		Africa_GameData.m_iRemainingBonusTimes	= info.m_recoverData.m_iRemainingBonusTimes;
		Africa_GameData.m_bJoinLobbyComplete	= true;

		// The client's SendCommand is registered with iG_cmdSender before the join delegate runs,
		// so a listener can send requests from inside that callback.
		Africa_Join_Send.Instance.init();
		if (dgJoinLobbyComplete != null)
			dgJoinLobbyComplete();
	}

	void Recv_SpinAck(Command cmd)
	{
		iG17_SpinAck ack = cmd.ReadObject<iG17_SpinAck>();
		Africa_GameData.m_vecFirstReelFace	= ack.m_vecFirstReelFace;
		Africa_GameData.m_vecMainReelFace	= ack.m_vecMainReelFace;
		// This ack has no win or win lines, so m_iTotalWin and m_vecWinLines keep the previous
		// round's values until SPIN_SETTLE_ACK arrives.
		Africa_GameData.m_iTotalBet			= ack.m_iTotalBet;
		if (dgSpinAck != null)
			dgSpinAck();
	}

	void Recv_SpinSettleAck(Command cmd)
	{
		iG17_SettleAck ack = cmd.ReadObject<iG17_SettleAck>();
		Africa_GameData.m_iTotalWin		= ack.m_iTotalWin;
		Africa_GameData.m_vecWinLines	= ack.m_vecWinLines;
		Africa_GameData.m_iNextStatus	= ack.m_iNextStatus;
		if (dgSpinSettleAck != null)
			dgSpinSettleAck();
	}

	// The start acks leave the next status alone: a resumed bonus reads it until its first pick.
	void Recv_Bonus(Command cmd, bool pick, dgCallback cb)
	{
		iG17_BonusInfo info = cmd.ReadObject<iG17_BonusInfo>();
		Africa_GameData.m_iCurBonusLevel		= info.m_iCurBonusLevel;
		Africa_GameData.m_iRemainingBonusTimes	= info.m_iRemainingBonusTimes;
		Africa_GameData.m_iAccumulateBonusWin	= info.m_iAccumulateBonusWin;
		// pick is true only for BONUS_SPIN_ACK and BONUS_SETTLE_ACK; a BONUS_START_SETTLE_ACK, for
		// example, updates level, tries and accumulated win but leaves m_iBonusItem as it was.
		if (pick)
		{
			Africa_GameData.m_iBonusItem	= info.m_iBonusItem;
			Africa_GameData.m_iNextStatus	= info.m_iNextStatus;
		}
		if (cb != null)
			cb();
	}

	void Recv_JP(Command cmd, dgJpCallback cb)
	{
		iG17_JpInfo info = cmd.ReadObject<iG17_JpInfo>();
		// The jackpot board is replaced by the ack's list, and the callback also gets the whole
		// info object for any fields beyond the board values.
		Africa_GameData.m_curJPBoardValues = info.m_vecJpValues;
		if (cb != null)
			cb(info);
	}
}
