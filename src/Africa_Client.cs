using Gt2.Common;

namespace AfricanWildlife
{
	/// <summary>
	/// African Wildlife's client (game 3210): the server's commands go to Africa_Join_Recv.
	/// </summary>
	public class Africa_Client : GameClient
	{
		// Command types, client to server (REQ) and back (ACK)
		public enum Protocol : uint
		{
			JOIN_LOBBY_COMPLETE = 1,
			SPIN_REQ,
			SPIN_ACK,
			SPIN_SETTLE_REQ,
			SPIN_SETTLE_ACK,
			BONUS_START_REQ,
			BONUS_START_ACK,
			BONUS_START_SETTLE_ACK,
			BONUS_SPIN_REQ,
			BONUS_SPIN_ACK,
			BONUS_SETTLE_REQ,
			BONUS_SETTLE_ACK,
			JP_START_REQ,
			JP_START_ACK,
			JP_SPIN_REQ,
			JP_SPIN_ACK,
			JP_SETTLE_REQ,
			JP_SETTLE_ACK,
			JP_BROADCAST,
		}

		private static Africa_Client m_Instance = new Africa_Client();
		public static Africa_Client Instance
		{
			get { return m_Instance; }
		}

		public override void OnCommand(Command cmd)
		{
			Africa_Join_Recv.Instance.OnRecv(cmd);
		}
	}
}
