using System.Collections;
using Gt2.Common;

namespace DraraLio
{
	/// <summary>
	/// The free game: it spins on its own, one free spin after another, each with its win lines and a FREE
	/// retrigger; when none is left a black fade takes the player back to the main game.
	/// </summary>
	class FreeGameStage : BaseStage
	{
		public override void StartStage()
		{
			MG_GameApp app = MG_GameApp.instance;
			app.btnBarCtl.SetButtons(false, false);
			app.btnBarCtl.SetFreeCount(app.m_cmdMainSpinAck.m_freeCount);
			psJob.AddJob(_Next(2000), true);
		}

		private IEnumerator _Next(int delayMs)
		{
			yield return new waitTime(delayMs);
			MG_GameApp app = MG_GameApp.instance;
			app.m_linePattern.Clear();
			app.m_slotMgt.ClearAllEffect();
			app.m_slotMgt.ReadyNextSpin();
			app.m_slotMgt.Spin(null, null, _OnAllStop);
			app.Send(freeSpin.CMD_REQ, null);
		}

		public override void OnCommand(Command cmd)
		{
			if(cmd.type != freeSpin.CMD_ACK)
			{
				return;
			}
			MG_GameApp app = MG_GameApp.instance;
			app.m_cmdFreeSpinAck = new freeSpin.GetWin();
			app.m_cmdFreeSpinAck.Unserialize(cmd);
			app.btnBarCtl.SetFreeCount(app.m_cmdFreeSpinAck.m_freeCount);
			app.m_slotMgt.SetSpinResult(Utility.Trans<uint, int>(app.m_cmdFreeSpinAck.m_resultSymbols).ToArray());
		}

		private void _OnAllStop()
		{
			MG_GameApp app = MG_GameApp.instance;
			app.m_linePattern.Play(app.m_cmdFreeSpinAck.m_leftLines, app.m_cmdFreeSpinAck.m_rightLines, () => psJob.AddJob(_AfterLines(), true), 1000);
		}

		private IEnumerator _AfterLines()
		{
			MG_GameApp app = MG_GameApp.instance;
			yield return app.m_linePattern.StartSymbolGreeting();
			app.btnBarCtl.money = app.m_cmdFreeSpinAck.m_money;
			if(app.m_cmdFreeSpinAck.m_freeCount > 0)
			{
				psJob.AddJob(_Next(1000), true);
			}
			else
			{
				app.m_transStage.BlackFadout(() => app.fsm.ChangeStage(app.mainGameStage), null);
			}
		}
	}
}
