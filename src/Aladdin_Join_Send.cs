/*
 * Builds Aladdin's two requests and hands them to iG_cmdSender, which Aladdin_Client gives its
 * SendCommand on join; the spin request carries the total bet and line count, and the settle
 * request has no payload.
 */
using Gt2.Common;

namespace Aladdin
{
	/// <summary>
	/// The requests to the game server, through iG_cmdSender.
	/// </summary>
	public class Aladdin_Join_Send
	{
		private static Aladdin_Join_Send m_Instance = new Aladdin_Join_Send();
		public static Aladdin_Join_Send Instance
		{
			get { return m_Instance; }
		}

		public void Send_SpinReq(int totalBet, int lineNum)
		{
			iG12_SpinReq req = new iG12_SpinReq();
			req.m_iTotalBet = totalBet;
			req.m_iLineNum = lineNum;
			Command cmd = new Command((uint)Aladdin_Client.Protocol.SPIN_REQ);
			cmd.WriteObject(req);
			iG_cmdSender.Instance.SendToServerCommand(cmd);
		}

		public void Send_SettleReq()
		{
			iG_cmdSender.Instance.SendToServerCommand(new Command((uint)Aladdin_Client.Protocol.SETTLE_REQ));
		}
	}
}
