using System;
using DraraLio;
using Gt2.Common;
using UnityEngine;

namespace SeasonsGreetings {
    /// <summary>
    /// The main game. Spin clears the last win, sends the line bet and spins every cell. Once the result is in
    /// and every cell runs at speed, AUTO_STOP_MS after the spin, the columns stop from the left, COLUMN_STOP_MS
    /// apart; when two stopped columns hold the free-game symbol, each later column hangs on HAND_UP_MS more.
    /// A column holding the free-game symbol lights its near-win ring as it stops. Stop stops every cell at once.
    /// When all have stopped the win lines play, LINE_SHOW_MS apart, and the round ends.
    /// </summary>
    class MainGameStage : BaseStage {
        public const int AUTO_STOP_MS = 1000;
        public const int COLUMN_STOP_MS = 300;
        public const int HAND_UP_MS = 1000;
        public const int LINE_SHOW_MS = 1000;

        const int STATE_READY = 0;
        const int STATE_SPIN = 1;
        const int STATE_STOP = 2;
        const int STATE_SHOW = 3;

        public int totalBet;
        public int totalWin;

        int m_state;
        int m_time;
        bool m_beQuickStop;
        int m_nextColumn;
        int m_stopedCells;
        int[] m_face;

        public override void StartStage() {
            SG_GameApp.instance.btnBarCtl.m_slotBar.SetSpinBtnClickedCB(_OnSpinBtn);
        }

        // The bar's Spin and Stop buttons both come here.
        void _OnSpinBtn(int bet) {
            if (m_state != STATE_READY) {
                m_beQuickStop = true;
                if (m_state == STATE_STOP) {
                    _QuickStop();
                }
                return;
            }
            SG_GameApp app = SG_GameApp.instance;
            m_state = STATE_SPIN;
            m_time = 0;
            m_beQuickStop = false;
            m_nextColumn = 0;
            m_stopedCells = 0;
            totalBet = bet;
            totalWin = 0;
            app.m_cmdMainSpinAck = null;

            app.m_linePattern.Clear();
            foreach (BulbCtl bulb in app.m_bulbs) {
                bulb.SetNormal();
            }
            foreach (LineCtrl line in app.m_lines) {
                line.Show(false);
            }
            foreach (FrameCtl frame in app.m_frames) {
                frame.Show(false);
            }
            app.m_listenModel.Reset();
            app.btnBarCtl.ResetWin();
            app.btnBarCtl.m_topBar.SetMoneyNow(app.money - bet);
            foreach (SlotCtl cell in app.m_slots) {
                cell.ClearEffect();
                cell.Spin();
            }

            Command cmd = new Command(SG_GameApp.CMD_MAIN_SPIN_REQ);
            cmd.WriteInt32(bet / SG_GameApp.LINE_COUNT);
            app.m_client.SendCommand(cmd);
        }

        public override void OnCommand(Command cmd) {
            SG_GameApp.instance.m_cmdMainSpinAck = cmd.ReadObject<CMD_MainSpinAck>();
            m_face = Utility.ConvertArrayType<int>(SG_GameApp.instance.m_cmdMainSpinAck.m_mainReelFace.ToArray());
        }

        public override void UpdateStage() {
            SG_GameApp app = SG_GameApp.instance;
            int passTime = Convert.ToInt32(Time.deltaTime * 1000);
            if (m_state == STATE_SPIN) {
                m_time += passTime;
                if (app.m_cmdMainSpinAck != null && (m_beQuickStop || m_time >= AUTO_STOP_MS)
                        && Array.TrueForAll(app.m_slots, cell => cell.spinCtl.state == SpinCtl.STATE_SPINING)) {
                    m_state = STATE_STOP;
                    m_time = 0;
                    if (m_beQuickStop) {
                        _QuickStop();
                    }
                }
            } else if (m_state == STATE_STOP && m_nextColumn < 5) {
                m_time -= passTime;
                if (m_time <= 0) {
                    int handUp = _FreeColumns(m_nextColumn) >= 2 ? HAND_UP_MS : 0;
                    for (int row = 0; row < 3; row++) {
                        _StopCell(row * 5 + m_nextColumn, handUp);
                    }
                    m_time = COLUMN_STOP_MS + handUp;
                    m_nextColumn++;
                }
            }
        }

        // Every cell still spinning or hanging on stops now.
        void _QuickStop() {
            for (int cell = 0; cell < 15; cell++) {
                SG_GameApp.instance.m_slots[cell].spinCtl.DirectStop();
                _StopCell(cell, 0);
            }
            m_nextColumn = 5;
        }

        void _StopCell(int cell, int handUp) {
            SG_GameApp.instance.m_slots[cell].Stop(m_face[cell], handUp, () => _OnCellStoped(cell));
        }

        // How many of the columns left of this one hold the free-game symbol.
        int _FreeColumns(int column) {
            int count = 0;
            for (int col = 0; col < column; col++) {
                if (_HasFree(col)) {
                    count++;
                }
            }
            return count;
        }

        bool _HasFree(int column) {
            for (int row = 0; row < 3; row++) {
                if (m_face[row * 5 + column] == (int)Define.FREE_GAME_NUMBER.SYMBOL_ID) {
                    return true;
                }
            }
            return false;
        }

        void _OnCellStoped(int cell) {
            SG_GameApp app = SG_GameApp.instance;
            m_stopedCells++;
            int column = cell % 5;
            bool beColumnStoped = true;
            for (int row = 0; row < 3; row++) {
                beColumnStoped &= app.m_slots[row * 5 + column].spinCtl.state == SpinCtl.STATE_STOPED;
            }
            if (beColumnStoped && _HasFree(column)) {
                app.m_listenModel.OnReelStoped(column);
            }
            if (m_stopedCells < 15) {
                return;
            }
            m_state = STATE_SHOW;
            totalWin = app.m_cmdMainSpinAck.m_totalWin;
            app.btnBarCtl.m_slotBar.SetSpinBtnDisable(true);
            app.m_linePattern.Play(app.m_cmdMainSpinAck.m_lineInfo, _OnShowFinish, LINE_SHOW_MS);
        }

        void _OnShowFinish() {
            SG_GameApp app = SG_GameApp.instance;
            m_state = STATE_READY;
            app.btnBarCtl.m_topBar.SetMoney(app.money);
            bool canSpin;
            app.btnBarCtl.m_slotBar.SetMoney(app.money, out canSpin, false);
            app.btnBarCtl.m_slotBar.SetSpinState(IG_SlotBar.SpinState.State_SpinFinish);
        }
    }
}
