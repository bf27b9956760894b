using Gt2.Common;

/// <summary>
/// Builds the OceanKing2 U2G requests and sends them through iG_cmdSender, which in local mode hands them to
/// OK2_LocalSever.
/// </summary>
public class OK2_Join_Send
{
	private static OK2_Join_Send m_Instance = new OK2_Join_Send();
	public static OK2_Join_Send Instance
	{
		get { return m_Instance; }
	}

	/// <summary>
	/// Wires the sender to the local server and the server's replies to OK2_Join_Recv.
	/// </summary>
	public void init()
	{
		iG_cmdSender.Instance.setSendLocalFunc(OK2_LocalSever.Instance.OnRecvClientCommand);
		iG_cmdSender.Instance.setRecvFunc(OK2_Join_Recv.Instance.OnRecvCommand);
	}

	/// <summary>
	/// OCEANKING2_U2G_GAME_INFO_REQ 1
	/// </summary>
	public void Send_GameInfoReq()
	{
		this.sendCommand(new Command((byte)OK2_Protocol.OCEANKING2_U2G_GAME_INFO_REQ), "Send_GameInfoReq");
	}

	/// <summary>
	/// OCEANKING2_U2G_SHOOT_REQ 20: the bullet's fields before its ID, then its start and crab number.
	/// </summary>
	public void Send_Shoot(iG06_BulletInfo bullet)
	{
		Command cmd = new Command((byte)OK2_Protocol.OCEANKING2_U2G_SHOOT_REQ);
		cmd.WriteInt8(bullet.m_cPlayerID);
		cmd.WriteInt8(bullet.m_cGunID);
		cmd.WriteInt32(bullet.m_iBet);
		cmd.WriteInt8(bullet.m_cSetLastFishID);
		cmd.WriteInt32(bullet.m_iFishSerialID);
		cmd.WriteInt32(bullet.m_iLocationX);
		cmd.WriteInt32(bullet.m_iLocationY);
		cmd.WriteInt8(bullet.m_cBulletProperty);
		cmd.WriteInt32(bullet.m_iStartLocationX);
		cmd.WriteInt32(bullet.m_iStartLocationY);
		cmd.WriteInt8(bullet.m_cCrabUseNumber);
		this.sendCommand(cmd, "Send_Shoot bet = " + bullet.m_iBet + " to (" + bullet.m_iLocationX + ", " + bullet.m_iLocationY + ")");
	}

	/// <summary>
	/// OCEANKING2_U2G_BLAST_REQ 30
	/// </summary>
	public void Send_Blast(sbyte cPlayerID, int iBulletID, sbyte cBulletProperty, iG06_BlastInfo blastInfo)
	{
		Command cmd = new Command((byte)OK2_Protocol.OCEANKING2_U2G_BLAST_REQ);
		cmd.WriteInt8(cPlayerID);
		cmd.WriteInt32(iBulletID);
		cmd.WriteInt8(cBulletProperty);
		cmd.WriteObject<iG06_BlastInfo>(blastInfo);
		this.sendCommand(cmd, "Send_Blast bullet = " + iBulletID + ", fish = " + blastInfo.m_vecHitFishInfo.Count);
	}

	private void sendCommand(Command cmd, string msg)
	{
		DebugConsole.Log(msg);
		iG_cmdSender.Instance.SendToServerCommand(cmd);
	}
}
