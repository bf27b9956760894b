using Gt2.Common;

/// <summary>
/// Laura's client (game 3215, "IG_Laura"): it sends the spin and the settle to the game server, and reads the
/// server's replies into Laura_GameData before calling the main game's delegate of each.
/// </summary>
public class Laura_Client : GameClient
{
	// Command types, client to server (REQ) and back (ACK)
	public enum Protocol : uint
	{
		JOIN_LOBBY_COMPLETE = 1,
		SPIN_REQ,
		SPIN_ACK,
		SETTLE_REQ,
		SETTLE_ACK,
	}

	public delegateDef dgSpinAck;
	public delegateDef dgSpinSettleAck;

	private static Laura_Client m_Instance = new Laura_Client();
	public static Laura_Client Instance
	{
		get { return m_Instance; }
	}

	public override void OnCommand(Command cmd)
	{
		switch ((Protocol)cmd.type)
		{
			case Protocol.JOIN_LOBBY_COMPLETE:
				Laura_JoinInfo join = cmd.ReadObject<Laura_JoinInfo>();
				Laura_GameData.m_aryLineBetRange = join.m_vecLineBetRange.ToArray();
				Laura_GameData.m_aryStrip = join.m_vecStrip.ConvertAll(strip => strip.ToArray()).ToArray();
				Laura_GameData.m_mainReelFace = join.m_vecReelFace.ToArray();
				Laura_GameData.m_bJoinLobbyComplete = true;
				break;

			case Protocol.SPIN_ACK:
				Laura_SpinAck ack = cmd.ReadObject<Laura_SpinAck>();
				Laura_GameData.m_sMWinInfo = ack.m_sMWinInfo;
				Laura_GameData.m_iTotalWin = ack.m_iTotalWin;
				Laura_GameData.m_winJPValue = ack.m_winJPValue;
				Laura_GameData.m_iFreeCount = ack.m_iFreeCount;
				dgSpinAck();
				break;

			case Protocol.SETTLE_ACK:
				dgSpinSettleAck();
				break;
		}
	}

	public void Send_SpinReq(int totalBet)
	{
		Laura_SpinReq req = new Laura_SpinReq();
		req.m_iTotalBet = totalBet;
		Command cmd = new Command((uint)Protocol.SPIN_REQ);
		cmd.WriteObject(req);
		SendCommand(cmd);
	}

	public void Send_SettleReq()
	{
		SendCommand(new Command((uint)Protocol.SETTLE_REQ));
	}
}
