using System.Collections;
using Gt2.Common;

namespace DraraLio
{
	/// <summary>
	/// The main game: Spin sends the bet and spins every cell; the result stops them (auto-stop or Stop) while
	/// the near-win watcher follows each stop; then the win lines, the special result, the JP win, and the
	/// curtain into the free game when free spins were won.
	/// </summary>
	class MainGameStage : BaseStage
	{
		public FeatureWinCtl[] m_featureWinCtl;

		public MainGameStage(FeatureWinCtl[] featureWinCtl)
		{
			m_featureWinCtl = featureWinCtl;
		}

		public override void StartStage()
		{
			MG_GameApp app = MG_GameApp.instance;
			app.btnBarCtl.onSpin = _Spin;
			app.btnBarCtl.onStop = app.m_slotMgt.StopAll;
			app.btnBarCtl.SetFreeCount(-1);
			app.btnBarCtl.SetButtons(true, false);
		}

		private void _Spin()
		{
			MG_GameApp app = MG_GameApp.instance;
			app.btnBarCtl.SetButtons(false, false);
			foreach(FeatureWinCtl it in m_featureWinCtl)
			{
				it.gameObject.SetActive(false);
			}
			app.m_listenModel.Reset();
			app.m_linePattern.Clear();
			app.m_slotMgt.ClearAllEffect();
			app.m_slotMgt.ReadyNextSpin();
			app.btnBarCtl.ResetWin();
			app.btnBarCtl.money -= app.curLineBet * MG_GameApp.LINE_COUNT;
			// Each cell's stop feeds the near-win watcher once.
			app.m_slotMgt.Spin(() => app.btnBarCtl.SetButtons(false, true), _OnReelStoped, _OnAllStop);

			spin.Req req = new spin.Req();
			req.m_lineBet = app.curLineBet;
			app.Send(spin.CMD_REQ, req);
		}

		public override void OnCommand(Command cmd)
		{
			if(cmd.type != spin.CMD_ACK)
			{
				return;
			}
			MG_GameApp app = MG_GameApp.instance;
			app.m_cmdMainSpinAck = new spin.GetWin();
			app.m_cmdMainSpinAck.Unserialize(cmd);
			app.m_slotMgt.SetSpinResult(app.m_cmdMainSpinAck.m_resultSymbols.ToArray());
		}

		private void _OnReelStoped(int id)
		{
			MG_GameApp app = MG_GameApp.instance;
			int state = app.m_listenModel.state;
			app.m_listenModel.OnReelStoped(id);
			// With its second bonus the watcher listens for column 4: columns 3 and 4 hang on, a second more each.
			if(state != ListenModel.STATE_HIT_2 && app.m_listenModel.state == ListenModel.STATE_HIT_2)
			{
				foreach(int it in new int[]{3, 8, 13, 4, 9, 14})
				{
					app.m_slotMgt.HandUp(it, (it % 5 - 2) * 1000);
				}
			}
		}

		private void _OnAllStop()
		{
			MG_GameApp app = MG_GameApp.instance;
			spin.GetWin ack = app.m_cmdMainSpinAck;
			app.btnBarCtl.SetButtons(false, false);
			app.m_linePattern.Play(ack.m_leftLines, ack.m_rightLines, () => psJob.AddJob(_Greeting(), true), 1000);
		}

		private IEnumerator _Greeting()
		{
			MG_GameApp app = MG_GameApp.instance;
			spin.GetWin ack = app.m_cmdMainSpinAck;
			yield return app.m_linePattern.StartSymbolGreeting();
			app.m_listenModel.Release();
			if(ack.m_jpWin > 0)
			{
				app.m_jpBoard.PlayEffect();
				yield return app.m_jpWin.Play(ack.m_jpWin);
				yield return app.m_jpWin.Take(ack.m_jpWin);
				app.m_jpWin.HideAll();
				app.m_jpBoard.ShowDefaultState();
			}
			app.btnBarCtl.AddSlotBarWinMoney(ack.m_win + ack.m_jpWin, true);
			app.btnBarCtl.money = ack.m_money;
			app.m_jpBoard.SetJPValue(ack.m_jpValue);
			if(ack.m_result == spin.GetWin.eResult.FREE)
			{
				app.m_transStage.Play(true, () => app.fsm.ChangeStage(app.freeGameStage), null);
			}
			else
			{
				app.btnBarCtl.SetButtons(true, false);
			}
		}
	}
}
