/*
 * Decodes Aladdin's three server commands. The join and spin acks deserialize their payload into
 * the static Aladdin_GameData before invoking their delegate, while the settle ack reads nothing
 * here and only fires its delegate. A spin ack carries the whole round, win and free-game state
 * included, so Aladdin_FreeGame can act on it as soon as dgSpinAck fires.
 */
using Gt2.Common;

namespace Aladdin
{
	/// <summary>
	/// Reads the server's commands into Aladdin_GameData, then fires the delegate of each.
	/// </summary>
	public class Aladdin_Join_Recv
	{
		public delegate void delegateDef();

		public delegateDef dgJoinLobbyComplete;
		public delegateDef dgSpinAck;
		public delegateDef dgSpinSettleAck;

		private static Aladdin_Join_Recv m_Instance = new Aladdin_Join_Recv();
		public static Aladdin_Join_Recv Instance
		{
			get { return m_Instance; }
		}

		public void OnRecv(Command cmd)
		{
			switch ((Aladdin_Client.Protocol)cmd.type)
			{
				case Aladdin_Client.Protocol.JOIN_LOBBY_COMPLETE:
					iG12_JoinInfo join = cmd.ReadObject<iG12_JoinInfo>();
					Aladdin_GameData.m_themeSetting = join.m_themeSetting;
					Aladdin_GameData.m_mainReelFace = join.m_mainReelFace;
					Aladdin_GameData.m_recoverData = join.m_recoverData;
					Aladdin_GameData.m_bJoinLobbyComplete = true;
					if (dgJoinLobbyComplete != null) dgJoinLobbyComplete();
					break;

				case Aladdin_Client.Protocol.SPIN_ACK:
					iG12_SpinAck ack = cmd.ReadObject<iG12_SpinAck>();
					Aladdin_GameData.m_BeforemainReelFace = ack.m_BeforemainReelFace;
					Aladdin_GameData.m_mainReelFace = ack.m_mainReelFace;
					Aladdin_GameData.m_winLines = ack.m_winLines;
					Aladdin_GameData.m_totalWin = ack.m_totalWin;
					Aladdin_GameData.m_cIsFeature = ack.m_cIsFeature;
					Aladdin_GameData.m_iFeatureWin = ack.m_iFeatureWin;
					Aladdin_GameData.m_nextStatus = ack.m_nextStatus;
					Aladdin_GameData.m_iFreeCount = ack.m_iFreeCount;
					// The ack's free-game total win goes into m_iTotalWin, the field the free
					// game's panel and end banner read.
					Aladdin_GameData.m_iTotalWin = ack.m_iFreeTotalWin;
					if (dgSpinAck != null) dgSpinAck();
					break;

				case Aladdin_Client.Protocol.SETTLE_ACK:
					if (dgSpinSettleAck != null) dgSpinSettleAck();
					break;
			}
		}
	}
}
