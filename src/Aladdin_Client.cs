using Gt2.Common;

namespace Aladdin
{
	/// <summary>
	/// Aladdin's client (game 3207, "IG_Aladdin"): once joined it sends through iG_cmdSender, and the server's
	/// commands go to Aladdin_Join_Recv.
	/// </summary>
	public class Aladdin_Client : GameClient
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

		private static Aladdin_Client m_Instance = new Aladdin_Client();
		public static Aladdin_Client Instance
		{
			get { return m_Instance; }
		}

		public override void OnJoin()
		{
			iG_cmdSender.Instance.setSendConnectFunc(SendCommand);
			base.OnJoin();
		}

		public override void OnCommand(Command cmd)
		{
			Aladdin_Join_Recv.Instance.OnRecv(cmd);
		}
	}
}
