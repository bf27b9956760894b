/*
 * Plays a spin's win presentation on the grid. Play either clears the grid and reports back
 * through a Call timer, or stores the script and registers _Show on that timer. Each _Show tick
 * darkens the grid, lights one line and its bulb, undarkens the line's matched cells and adds its
 * win to the bar. After the last line, _PlayFinal shows every winning line at once, with flashing
 * bulbs, cell frames and symbol effects, picks a win sound and calls the finish callback. Clear
 * removes both timers and blocks the callback.
 */
using System.Collections.Generic;
using System.Linq;
using DraraLio;
using UnityEngine;

namespace SeasonsGreetings {
    class LinePatternModel {
        List<LineCtrl> m_lineVec;
        List<BulbCtl> m_bulbVec;
        /// <summary>
        /// Indexed by grid cell, like m_gridSymbol. Entries of Define.LINE_DEF are cell indices
        /// into both lists.
        /// </summary>
        List<FrameCtl> m_frameVec;
        List<SlotCtl> m_gridSymbol;
        List<CMD_LineInfo> m_playScript;
        System.Action m_playFinishCb;
        /// <summary>
        /// Cleared by Clear. Once it is false, the finish callback is skipped even if a timer tick
        /// still arrives.
        /// </summary>
        bool m_beEnableCb;
        /// <summary>
        /// Next script entry for _Show. Reaching m_playScript.Count ends the per-line phase.
        /// </summary>
        int m_showIndex;

        public LinePatternModel(List<LineCtrl> lines, List<BulbCtl> bulbs, List<FrameCtl> frames, List<SlotCtl> gridSymbols) {
            m_lineVec = lines;
            m_bulbVec = bulbs;
            m_frameVec = frames;
            m_gridSymbol = gridSymbols;
        }

        public void Clear() {
            m_beEnableCb = false;
            Call.instance.Remove(_Show);
            Call.instance.Remove(_NoPlayScriptCb);
        }

        public void Play(List<CMD_LineInfo> playScript, System.Action cb, int intervalMs) {
            m_beEnableCb = true;
            m_playFinishCb = cb;

            //FREE SPIN 特獎時，沒有賠線也要進入最後的特獎表現
            bool beBonusFree = false;
            // The spin ack's prize type is checked only in the main-game stage. Types 4, 5 and 6
            // make the presentation run even with an empty script.
            if (SG_GameApp.instance.fsm.curStage == SG_GameApp.instance.mainGameStage) {
                int prizeType = SG_GameApp.instance.m_cmdMainSpinAck.m_prizeType;
                beBonusFree = prizeType == 6 || prizeType == 5 || prizeType == 4;
            }

            if (!beBonusFree && playScript.Count == 0) {
                //清除賠燈顯示
                foreach (var bulb in m_bulbVec) {
                    bulb.SetNormal();
                }
                //清除賠線顯示
                foreach (var line in m_lineVec) {
                    line.Show(false);
                }
                //清除框框顯示
                foreach (var frame in m_frameVec) {
                    frame.Show(false);
                }
                //取消變暗物件
                foreach (var cell in m_gridSymbol) {
                    cell.SetSymbolDark(false);
                }
                // With an empty script the callback is delivered from a timer, not directly, so
                // Play returns before cb runs.
                Call.instance.AddTimeUpdate(_NoPlayScriptCb, 1, 10, null);
                return;
            }
            m_playScript = playScript;
            m_showIndex = 0;
            // The first line is shown at once. After that, each line is shown intervalMs later than
            // the one before.
            Call.instance.AddTimeUpdate(_Show, 0, intervalMs, null);
            // Worked example: with 3 lines and 1000 ms, the lines appear at 0, 1000 and 2000 ms,
            // and _PlayFinal runs on the tick at 3000 ms. With an empty script in the bonus case,
            // this first call goes straight to _PlayFinal.
            _Show(null);
        }
        public bool IsSymbolEffectPlaying() {
            foreach (var cell in m_gridSymbol) {
                if (cell.bePlayingEffect) {
                    return true;
                }
            }

            return false;
        }

        void _NoPlayScriptCb(ICallItem item) {
            // The callback is taken and nulled before it runs, so it runs at most once for each
            // Play.
            System.Action cb = m_playFinishCb;
            m_playFinishCb = null;
            if (cb != null && m_beEnableCb) {
                m_beEnableCb = false;
                cb();
            }
        }
        void _Show(ICallItem item) {
            if (m_showIndex >= m_playScript.Count) {
                Call.instance.Remove(_Show);
                _PlayFinal();
                return;
            }

            //清除賠燈顯示
            foreach (var bulb in m_bulbVec) {
                bulb.SetDark();
            }
            //清除賠線顯示
            foreach (var line in m_lineVec) {
                line.Show(false);
            }
            //清除框框顯示
            foreach (var frame in m_frameVec) {
                frame.Show(false);
            }
            //啟用所有的變暗
            foreach (var cell in m_gridSymbol) {
                cell.SetSymbolDark(true);
            }

            int dataIndex = m_playScript[m_showIndex].m_lineNo - 1;
            m_lineVec[dataIndex % SG_GameApp.LINE_COUNT].Show(true);
            m_bulbVec[dataIndex % SG_GameApp.LINE_COUNT].SetLight();
            int[] lineData = Define.LINE_DEF[dataIndex];
            // Only the first m_lineLen cells of the line pattern are undarkened, that is, the
            // matched run along the line.
            for (int i = 0; i < m_playScript[m_showIndex].m_lineLen; i++) {
                m_gridSymbol[lineData[i]].SetSymbolDark(false);
            }
            // Each line's win is added to the bar at the moment that line is shown.
            SG_GameApp.instance.btnBarCtl.AddSlotBarWinMoney(m_playScript[m_showIndex].m_lineWin, true);

            m_showIndex++;
            SoundPlayer.Play(Sound.instance.SD_21Line);
        }
        void _PlayFinal() {
            //清除賠燈顯示
            foreach (var bulb in m_bulbVec) {
                bulb.SetDark();
            }
            //清除賠線顯示
            foreach (var line in m_lineVec) {
                line.Show(false);
            }
            //清除框框顯示
            foreach (var frame in m_frameVec) {
                frame.Show(false);
            }
            //啟用所有的變暗
            foreach (var cell in m_gridSymbol) {
                cell.SetSymbolDark(true);
            }

            //播放賠燈閃爍
            //顯示框框及播放
            for (int i = 0; i < m_playScript.Count; i++) {
                int dataIndex = m_playScript[i].m_lineNo - 1;
                m_bulbVec[dataIndex % SG_GameApp.LINE_COUNT].Flash();
                int[] lineData = Define.LINE_DEF[dataIndex];
                for (int j = 0; j < m_playScript[i].m_lineLen; j++) {
                    m_frameVec[lineData[j]].Show(true);
                    m_frameVec[lineData[j]].Play();
                    m_gridSymbol[lineData[j]].PlaySymbolEffect();
                }
            }

            //當 FREE SPIN BONUS 時，需讓特獎圖號也作發光動作
            if (SG_GameApp.instance.fsm.curStage == SG_GameApp.instance.mainGameStage) {
                int prizeType = SG_GameApp.instance.m_cmdMainSpinAck.m_prizeType;
                if (prizeType == 6 || prizeType == 5 || prizeType == 4) {
                    // Scans all 15 cells of the main reel face for the free-game symbol and lights
                    // those cells as well.
                    for (int cell = 0; cell < 15; cell++) {
                        if (SG_GameApp.instance.m_cmdMainSpinAck.m_mainReelFace[cell] == (int)Define.FREE_GAME_NUMBER.SYMBOL_ID) {
                            m_gridSymbol[cell].SetSymbolDark(false);
                            m_gridSymbol[cell].PlaySymbolEffect();
                        }
                    }
                    SoundPlayer.Play(Sound.instance.SD_22Win);
                }
            }

            _PlaySymbolActionSound();

            // Unlike _NoPlayScriptCb, this path leaves m_beEnableCb true, but nulling the callback
            // still limits it to one run.
            System.Action cb = m_playFinishCb;
            m_playFinishCb = null;
            if (cb != null && m_beEnableCb) {
                cb();
            }
        }

        void _DelayPlayBonusSymbol() {
            for (int cell = 0; cell < 15; cell++) {
                if (SG_GameApp.instance.m_cmdMainSpinAck.m_mainReelFace[cell] == (int)Define.FREE_GAME_NUMBER.SYMBOL_ID) {
                    m_gridSymbol[cell].SetSymbolDark(false);
                    m_gridSymbol[cell].PlaySymbolEffect();
                }
            }
            SoundPlayer.Play(Sound.instance.SD_22Win);
        }

        //播放中獎圖面 1~7 的音效 (代入主圖號)
        void _PlaySymbolWinSound(int symbolId) {
            // Maps a main symbol id to its line sound. SYMBOL_7 plays two sounds, and ids outside
            // SYMBOL_1 to SYMBOL_7 play nothing.
            switch (symbolId) {
                case (int)Define.REEL_ID.SYMBOL_1:
                    SoundPlayer.Play(Sound.instance.SD_13Line2, true);
                    break;

                case (int)Define.REEL_ID.SYMBOL_2:
                    SoundPlayer.Play(Sound.instance.SD_12Line1, true);
                    break;

                case (int)Define.REEL_ID.SYMBOL_3:
                    SoundPlayer.Play(Sound.instance.SD_14Line3, true);
                    break;

                case (int)Define.REEL_ID.SYMBOL_4:
                    SoundPlayer.Play(Sound.instance.SD_15Line4, true);
                    break;

                case (int)Define.REEL_ID.SYMBOL_5:
                    SoundPlayer.Play(Sound.instance.SD_16Line5, true);
                    break;

                case (int)Define.REEL_ID.SYMBOL_6:
                    SoundPlayer.Play(Sound.instance.SD_18Line7, true);
                    break;

                case (int)Define.REEL_ID.SYMBOL_7:
                    SoundPlayer.Play(Sound.instance.SD_17Line61);
                    SoundPlayer.Play(Sound.instance.SD_17Line62, true);
                    break;

                default:
                    break;
            }
        }
        //播放中獎效果音效(結尾)
        void _PlaySymbolActionSound() {
            // Only prize type 1 picks a sound here. Types 2, 3 and any other value play none.
            switch (SG_GameApp.instance.m_cmdMainSpinAck.m_prizeType) {
                case 1:
                    var maxSymbol = Utility.GetMaxLineWinSymbol(SG_GameApp.instance.m_cmdMainSpinAck.m_lineInfo, Utility.ConvertArrayType<int>(SG_GameApp.instance.m_cmdMainSpinAck.m_mainReelFace.ToArray()));
                    // A negative result from GetMaxLineWinSymbol means there is no winning symbol,
                    // so no sound plays.
                    if (maxSymbol < 0) {
                        break;
                    }

                    var maxIndex = Utility.GetMaxLineWinIndex(SG_GameApp.instance.m_cmdMainSpinAck.m_lineInfo);
                    double winRatio = SG_GameApp.instance.mainGameStage.totalWin / SG_GameApp.instance.mainGameStage.totalBet;
                    // A biggest line of length 5 under 10x plays its symbol sound. Otherwise,
                    // under 5x plays SD_23SSmall, 5x up to 10x plays SD_23Small, and 10x or more
                    // plays the symbol sound. For example, a win of 60 on a bet of 10 with no
                    // 5-long line gives 6 and plays SD_23Small.
                    if (winRatio < 10 && SG_GameApp.instance.m_cmdMainSpinAck.m_lineInfo[maxIndex].m_lineLen == 5) {
                        _PlaySymbolWinSound(maxSymbol);

                    } else if (winRatio < 5) {
                        SoundPlayer.Play(Sound.instance.SD_23SSmall, true);

                    } else if (winRatio < 10) {
                        SoundPlayer.Play(Sound.instance.SD_23Small, true);

                    } else {
                        _PlaySymbolWinSound(maxSymbol);
                    }
                    break;

                case 2:
                case 3:
                    break;
            }
        }
    }
}
