// The Monkey3D betting round: the main game with its labels and Bet button, the scene's resources and the
// message box.
using Gt2.Common;
using Monkey3D;
using UnityEngine;

namespace Example
{
	public class Monkey3DScene : Scene
	{
		public override void Build()
		{
			Mk3D_GlobalResource res = new GameObject("Mk3D_GlobalResource").AddComponent<Mk3D_GlobalResource>();
			res.m_txtRoundNo = Go("RoundNo", res.transform).AddComponent<UILabel>();
			res.SndMgr = Go("SndMgr", res.transform).AddComponent<Mk3D_SoundMgr>();
			res.SndMgr.BGM_GOD = new AudioClip { name = "BGM_GOD" };
			res.SndMgr.BGM_DRAGON = new AudioClip { name = "BGM_DRAGON" };
			res.SndMgr.BGM_PRINCESS = new AudioClip { name = "BGM_PRINCESS" };
			res.SndMgr.BGM_SPIDER = new AudioClip { name = "BGM_SPIDER" };

			Monkey3D_MainGame game = new GameObject("Monkey3D_MainGame").AddComponent<Monkey3D_MainGame>();
			game.m_txtState = Go("State", game.transform).AddComponent<UILabel>();
			game.m_txtBet = Go("Bet", game.transform).AddComponent<UILabel>();
			game.m_txtPrize = Go("Prize", game.transform).AddComponent<UILabel>();
			game.m_txtWin = Go("Win", game.transform).AddComponent<UILabel>();
			game.m_btnBet = Go("BtnBet", game.transform);
			SlotBars.MessageBox();
		}

		// Inputs that no click gives: the developer's cheat key, a client log, and a late stop-betting message
		// of another round (as after a lost packet).
		public override bool Command(string verb, string[] args)
		{
			switch (verb)
			{
				case "cheat":
					Monkey3D_Join_Send.Instance.Send_Cheat(sbyte.Parse(args[0]));
					return true;
				case "log":
					Monkey3D_Join_Send.Instance.Send_Client_Log(string.Join(" ", args));
					return true;
				case "stray":
					Command cmd = new Command((uint)ProtocolID.MONKEY3D_G2U_GAME_STOP_BETTING);
					cmd.WriteUint32(uint.Parse(args[0]));
					iG_cmdSender.Instance.SendToClientCommand(cmd);
					return true;
			}
			return false;
		}
	}
}
