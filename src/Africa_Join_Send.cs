/*
 * Builds African Wildlife's requests. A request with arguments writes a filled request object into
 * a Command of its protocol type, and one without sends a bare Command of that type. Every request
 * goes through the private sendCommand, which logs it and hands it to iG_cmdSender. Sending
 * therefore depends on init having first given iG_cmdSender the client's SendCommand;
 * Africa_Join_Recv calls init when the join completes.
 */
using Gt2.Common;
using AfricanWildlife;

/// <summary>
/// The requests to the game server, through iG_cmdSender.
/// </summary>
public class Africa_Join_Send
{
	private static Africa_Join_Send m_Instance = new Africa_Join_Send();
	public static Africa_Join_Send Instance
	{
		get { return m_Instance; }
	}

	public void init()
	{
		iG_cmdSender.Instance.setSendConnectFunc(Africa_Client.Instance.SendCommand);
	}

	public void Send_SpinReq(int lineBet, int lineNum)
	{
		iG17_SpinReq req = new iG17_SpinReq();
		req.m_iLineBet = lineBet;
		req.m_iLineNum = lineNum;
		Command cmd = new Command((uint)Africa_Client.Protocol.SPIN_REQ);
		cmd.WriteObject(req);
		sendCommand(cmd);
	}

	public void Send_SpinSettleReq()
	{
		sendCommand(Africa_Client.Protocol.SPIN_SETTLE_REQ);
	}

	public void Send_BonusStartReq()
	{
		sendCommand(Africa_Client.Protocol.BONUS_START_REQ);
	}

	public void Send_BonusSpinReq(int slot)
	{
		iG17_BonusSpinReq req = new iG17_BonusSpinReq();
		req.m_iSlot = slot;
		Command cmd = new Command((uint)Africa_Client.Protocol.BONUS_SPIN_REQ);
		cmd.WriteObject(req);
		sendCommand(cmd);
	}

	public void Send_BonusSettleReq()
	{
		sendCommand(Africa_Client.Protocol.BONUS_SETTLE_REQ);
	}

	public void Send_JPStartReq(int totalBet)
	{
		// The jackpot start reuses iG17_JpInfo as its request object, with only the total bet
		// filled.
		iG17_JpInfo req = new iG17_JpInfo();
		req.m_iTotalBet = totalBet;
		Command cmd = new Command((uint)Africa_Client.Protocol.JP_START_REQ);
		cmd.WriteObject(req);
		sendCommand(cmd);
	}

	public void Send_JPSpinReq()
	{
		sendCommand(Africa_Client.Protocol.JP_SPIN_REQ);
	}

	public void Send_JPSettleReq()
	{
		sendCommand(Africa_Client.Protocol.JP_SETTLE_REQ);
	}

	private void sendCommand(Africa_Client.Protocol type)
	{
		sendCommand(new Command((uint)type));
	}

	private void sendCommand(Command cmd)
	{
		DebugConsole.Log("Africa send " + (Africa_Client.Protocol)cmd.type, DebugConsole.MessageType.OUTPUT);
		iG_cmdSender.Instance.SendToServerCommand(cmd);
	}
}
