/*
 * Presents win lines on the reel grid. Play queues the left and right lines and steps through them
 * on a Call timer; each step darkens the grid, shows one line, its bulb and its winning cells'
 * frames, and adds its pay to the win bar. After the last step, _PlayFinal shows every line at
 * once and invokes the callback. StartSymbolGreeting is a separate coroutine that plays effects
 * for special results in MG_GameApp's spin reply. Its bonus branch reuses the lines Play stored,
 * so Play comes first. Clear cancels pending timers and blocks the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Pattern播放 移动自MachineReel
namespace DraraLio
{
	internal class LinePatternModel
	{
		/// <summary>
		/// Polled each frame by the greeting coroutines to wait until every grid cell's effect has
		/// ended; true while any cell still plays one.
		/// </summary>
		public bool isSymbolEffectPlaying	
		{ 
			get
			{
				foreach(SlotCtl obj in m_gridSymbol)
				{
					if(obj.bePlayingEffect)
					{
						return true;
					}
				}
				
				return false;
			}
		}

		public bool isPlayLinePattern
		{
			get
			{
				return m_bePlayLinePattern;
			}
		}
      
		public LinePatternModel(List<LineCtl>lines,List<BulbCtl>bulbs,List<FrameCtl>frames,List<SlotCtl>gridSymbols)
		{
			m_bePlayLinePattern							= false;   

			
			m_lineVec									= lines;
			m_bulbVec									= bulbs;
			m_frameVec									= frames;
			m_gridSymbol								= gridSymbols;

			// Seven line-hit clips, rotated by _Show so consecutive lines play different clips.
			// The order carries over from one Play to the next, since the list is never rebuilt.
			m_lineHitSd.AddRange(new AudioClip[]{Sound.instance.SD_09Line_1_01,Sound.instance.SD_09Line_2_01,Sound.instance.SD_09Line_3_01,
				Sound.instance.SD_09Line_4_01,Sound.instance.SD_09Line_5_01,Sound.instance.SD_09Line_6_01,
				Sound.instance.SD_09Line_7_01});
		}
		/// <summary>
		/// Turning m_beEnableCb off means a _PlayFinal or _NoPlayScriptCb that still runs will not
		/// invoke the callback. Lines and symbol darkness are left as they are.
		/// </summary>
		public void Clear()
		{
			m_bePlayLinePattern							= false;
			
			m_beEnableCb								= false; 
			Call.instance.Remove(_Show);

			Call.instance.Remove(_NoPlayScriptCb);

			foreach(BulbCtl bulb in m_bulbVec)
			{
				bulb.Normal();
			}

			foreach(FrameCtl frame in m_frameVec)
			{
				frame.Show(false);
			}
		}

		public void Play(List<ST_WinLine> leftLines,List<ST_WinLine> rightLines,Action cb, int intervalMs)
		{
			m_bePlayLinePattern							= true;
			//右侧线的索引加9
			for(int index = 0; index < rightLines.Count; index++)
			{
				rightLines[index].m_index 					+= 9;
			}
            
			m_playScript.Clear();
			m_playScript.AddRange(leftLines);
			// Left lines play first, then right lines, each in list order.
			m_playScript.AddRange(rightLines);
            
			m_beEnableCb								= true;
			m_playFinishCb								= cb;

			// For these jackpot results in the main game only the no-line branch is skipped: the lines
			// still play and call back, and StartSymbolGreeting plays the effect after them.
			if( MG_GameApp.instance.fsm.curStage == MG_GameApp.instance.mainGameStage &&
				   (MG_GameApp.instance.m_cmdMainSpinAck.m_result == spin.GetWin.eResult.JP_MATCH_JP || 
					MG_GameApp.instance.m_cmdMainSpinAck.m_result == spin.GetWin.eResult.JP_MATCH_BONUS ||
					MG_GameApp.instance.m_cmdMainSpinAck.m_result == spin.GetWin.eResult.JP_MATCH_FEATUTE))
			{
				//不处理pattern了,直接播放jp symbol中奖特效
			}
			else if(m_playScript.Count == 0)
			{
				// No lines: every bulb, line, frame and cell returns to the neutral look.
				foreach(BulbCtl bulb in m_bulbVec)
				{
					bulb.Normal();
				}
                
				foreach(LineCtl line in m_lineVec)
				{
					line.Show(false);
				}
                
				foreach(FrameCtl frame in m_frameVec)
				{
					frame.Show(false);
				}
				
				foreach(SlotCtl grid in m_gridSymbol)
				{
					grid.SetSymbolDark(false);
				}
				
				//没有中奖数据时延时回调
				Call.instance.AddTimeUpdate(_NoPlayScriptCb,1,10);

				// The callback is deferred through a Call timer rather than invoked during Play;
				// returning here skips the line stepping below.
				return;
			}


			// Even when m_playScript is empty in the jackpot case, the direct _Show call reaches
			// the end check at once, so _PlayFinal runs the callback synchronously.
			m_showIndex									= 0;
			// The first line is shown at once; the timer shows the next one every intervalMs.
			Call.instance.AddTimeUpdate(_Show,0,intervalMs);
			_Show(null); 
			
		}

		private void _NoPlayScriptCb(ICallItem item)
		{
			// The callback is taken and cleared before it runs, so it fires at most once per Play
			// and only while Clear has not disabled it.
			Action cb									= m_playFinishCb;
			m_playFinishCb								= null;

			m_bePlayLinePattern							= false;

			if( cb != null && m_beEnableCb )
			{
				m_beEnableCb							= false;
				cb();
			}
		}



		private void _Show(ICallItem item)
		{
			if(m_showIndex >= m_playScript.Count) //执行完了,播放末尾
			{
				//播放完结后关闭
				Call.instance.Remove(_Show);
				_PlayFinal();
				return;
			}



			// Each step starts from a clean look, so only the current line stands out.
			foreach(BulbCtl bulb in m_bulbVec)
			{
				bulb.Dark();
			}
            
			foreach(LineCtl line in m_lineVec)
			{
				line.Show(false);
			}
            
			foreach(FrameCtl frame in m_frameVec)
			{
				frame.Show(false);
			}
			
			foreach(SlotCtl grid in m_gridSymbol)
			{
				grid.SetSymbolDark(true); //全部变暗
			}

			int index									= m_playScript[m_showIndex].m_index;
			// Both sides share the nine lines and bulbs, hence the modulo.
			m_lineVec[index%9].Show(true);
			m_bulbVec[index%9].Light();
            
			// LINE_DEF[index] maps a reel position (slotId) to a grid cell index, so m_slotIds may
			// not hold more entries than def.
			int[] def									= Define.LINE_DEF[index];

			//点亮中奖的符号上的框和符号本身
			for(int slotId = 0;slotId < m_playScript[m_showIndex].m_slotIds.Count;slotId++)
			{
				if(m_playScript[m_showIndex].m_slotIds[slotId] == -1) //为空代表不连续
				{
					continue;
				}

				int slotIndex							= def[slotId];
				
				//点亮
				m_gridSymbol[slotIndex].SetSymbolDark(false);
				m_frameVec[slotIndex].Show(true);	
			}
			
			// Pay for this line is odds times line bet: odds 5 at a line bet of 20 adds 100 to the
			// win bar.
			MG_GameApp.instance.btnBarCtl.AddSlotBarWinMoney(m_playScript[m_showIndex].m_odds * MG_GameApp.instance.curLineBet, true);

			// The last line plays the end clip; every other line plays the front clip and moves it
			// to the back.
			if(m_showIndex >= m_playScript.Count-1)
			{
				SoundPlayer.Play(Sound.instance.SD_09Line_END_01, false);
			}
			else
			{
				SoundPlayer.Play(m_lineHitSd[0], false);
				m_lineHitSd.Add(m_lineHitSd[0]);
				m_lineHitSd.RemoveAt(0);
			}


			m_showIndex++;
		}
        
        /// <summary>
        /// Picks the effect from the current stage and the result code; results without a branch
        /// yield nothing and end at once.
        /// </summary>
        public IEnumerator StartSymbolGreeting()
        {
            if(MG_GameApp.instance.fsm.curStage == MG_GameApp.instance.mainGameStage)
            {
                if(MG_GameApp.instance.m_cmdMainSpinAck.m_result == spin.GetWin.eResult.JP_MATCH_BB) //中了jp线,jp符号代入线上的,播放中奖效果
                {
                    yield return _PlayJpSymbolAnimation((int)spin.GetWin.eSymbolId.JP_TWO_7);
                }
                else if(MG_GameApp.instance.m_cmdMainSpinAck.m_result == spin.GetWin.eResult.JP_MATCH_RB)
                {
                    yield return _PlayJpSymbolAnimation((int)spin.GetWin.eSymbolId.JP_RED7_BAR);
                }
                else if(MG_GameApp.instance.m_cmdMainSpinAck.m_result == spin.GetWin.eResult.JP_MATCH_WW)
                {
                    yield return _PlayJpSymbolAnimation((int)spin.GetWin.eSymbolId.JP_BLUE7_WHITE7);
                }
                else if(MG_GameApp.instance.m_cmdMainSpinAck.m_result == spin.GetWin.eResult.JP_MATCH_JP ||
                        MG_GameApp.instance.m_cmdMainSpinAck.m_result == spin.GetWin.eResult.JP_MATCH_BONUS ||
                        MG_GameApp.instance.m_cmdMainSpinAck.m_result == spin.GetWin.eResult.JP_MATCH_FEATUTE) //bonus在main会走这个分支
                {
                    foreach(SlotCtl gridSymbol in m_gridSymbol)
                    {
                        gridSymbol.SetSymbolDark(true);
                    }
                    
                    // Exactly 15 cells are checked, so the grid and m_resultSymbols must each hold
                    // at least 15 entries; only BONUS cells stay lit.
                    for(int index = 0;index < 15;index++)
                    {
                        if(MG_GameApp.instance.m_cmdMainSpinAck.m_resultSymbols[index] == (int)spin.GetWin.eSymbolId.BONUS)
                        {
                            m_gridSymbol[index].SetSymbolDark(false);
                        }
                    }
                    
                    // Line symbols are lit again at once, beside the bonus symbols, after Play has
                    // stepped through them.
                    _LightUpLineWinSymbol(); //先把线连全
                    
                    SoundPlayer.Play(Sound.instance.SD_09Line_01, false);
                    yield return new waitTime(1000);
                    
                    SoundPlayer.Play(Sound.instance.SD_17Bonus_01, false);
                    
                    for(int index = 0;index < 15;index++)
                    {
                        if(MG_GameApp.instance.m_cmdMainSpinAck.m_resultSymbols[index] == (int)spin.GetWin.eSymbolId.BONUS)
                        {
                            m_gridSymbol[index].PlayBonusAnimation();
                        }
                    }
                    
                    // Waits until every bonus animation has ended, then pauses once more before
                    // ending.
                    while(isSymbolEffectPlaying)
                    {
                        yield return null;
                    }
                    yield return new waitTime(500);
                }
                else if(MG_GameApp.instance.m_cmdMainSpinAck.m_result == spin.GetWin.eResult.FEATURE1) //11号符播放
                {
                    foreach(SlotCtl gridSymbol in m_gridSymbol)
                    {
                        gridSymbol.SetSymbolDark(true);
                    }
                    
                    // IsHitPairPattern returns the first cell of a two-cell pair; the pair is
                    // hitIndex and hitIndex+1.
                    int hitIndex								= Utility.IsHitPairPattern((int)spin.GetWin.eSymbolId.FEATURE1_FEATURE1,(int)spin.GetWin.eSymbolId.MAN,MG_GameApp.instance.m_cmdMainSpinAck.m_resultSymbols);
                    
                    m_gridSymbol[hitIndex].SetSymbolDark(false);
                    m_gridSymbol[hitIndex+1].SetSymbolDark(false);
                    
                    SoundPlayer.Play(Sound.instance.SD_09Line_01, false);
                    
                    yield return new waitTime(800);
                    SoundPlayer.Play(Sound.instance.SD_15FEATURE_01, false);
                    
                    yield return new waitTime(1200);
                    
                    m_gridSymbol[hitIndex].PlayFeature1SymbolAnimation();
                    m_gridSymbol[hitIndex+1].PlayFeature1SymbolAnimation();
                    
                    // After both animations end, FEATURE1 shows the win on
                    // m_featureWinCtl[hitIndex], while FEATURE2 uses hitIndex+1.
                    while(isSymbolEffectPlaying)
                    {
                        yield return null;
                    }
                    
                    //feature得奖图像
                    yield return (MG_GameApp.instance.mainGameStage.m_featureWinCtl[hitIndex]).Play(MG_GameApp.instance.m_cmdMainSpinAck.m_win);
                    yield return new waitTime(500);
                }
                else if(MG_GameApp.instance.m_cmdMainSpinAck.m_result == spin.GetWin.eResult.FEATURE2) //12号符播放
                {
                    foreach(SlotCtl gridSymbol in m_gridSymbol)
                    {
                        gridSymbol.SetSymbolDark(true);
                    }
                    
                    int hitIndex								= Utility.IsHitPairPattern((int)spin.GetWin.eSymbolId.FEATURE2_FEATURE2,(int)spin.GetWin.eSymbolId.MAN,MG_GameApp.instance.m_cmdMainSpinAck.m_resultSymbols);
                    
                    m_gridSymbol[hitIndex].SetSymbolDark(false);
                    m_gridSymbol[hitIndex+1].SetSymbolDark(false);
                    
                    SoundPlayer.Play(Sound.instance.SD_09Line_01, false);
                    
                    yield return new waitTime(800);
                    SoundPlayer.Play(Sound.instance.SD_15FEATURE_01, false);
                    
                    yield return new waitTime(1200);
                    
                    m_gridSymbol[hitIndex].PlayFeature2SymbolAnimation();
                    m_gridSymbol[hitIndex+1].PlayFeature2SymbolAnimation();
                    
                    while(isSymbolEffectPlaying)
                    {
                        yield return null;
                    }
                    
                    
                    //feature得奖图像
                    yield return (MG_GameApp.instance.mainGameStage.m_featureWinCtl[hitIndex+1]).Play(MG_GameApp.instance.m_cmdMainSpinAck.m_win);
                    yield return new waitTime(500);
                }
                else if(MG_GameApp.instance.m_cmdMainSpinAck.m_result == spin.GetWin.eResult.FREE) //10号符,播免费
                {
                    yield return _PlayFreeSymbolAnimation(MG_GameApp.instance.m_cmdMainSpinAck.m_resultSymbols);
                }

            }
            else if(MG_GameApp.instance.fsm.curStage == MG_GameApp.instance.freeGameStage)
            {
                if(MG_GameApp.instance.m_cmdFreeSpinAck.m_result == freeSpin.GetWin.eResult.FREE)
                {
                    // The free-game reply carries symbols as uint, converted to int for the shared
                    // helper.
                    yield return _PlayFreeSymbolAnimation(Utility.Trans<uint,int>(MG_GameApp.instance.m_cmdFreeSpinAck.m_resultSymbols));
                }
            }
        }
        
        /// <summary>
        /// Free-spin trigger: lights the FREE_FREE/MAN pair found in face. In the main game only, a
        /// looping bell plays between the line sound and the free sound.
        /// </summary>
        private IEnumerator _PlayFreeSymbolAnimation(List<int> face)
        {
            foreach(SlotCtl gridSymbol in m_gridSymbol)
            {
                gridSymbol.SetSymbolDark(true);
            }
            
            int hitIndex				= Utility.IsHitPairPattern((int)spin.GetWin.eSymbolId.FREE_FREE,(int)spin.GetWin.eSymbolId.MAN,face);
            
            m_gridSymbol[hitIndex].SetSymbolDark(false);
            m_gridSymbol[hitIndex+1].SetSymbolDark(false);
            
            SoundPlayer.Play(Sound.instance.SD_09Line_01, false);
            // Music is stopped so the following clips play without it.
            SoundPlayer.StopMusic();
            
            yield return new waitTime(800);
            
            //只有主游戏的时候播放bell音声
            if(MG_GameApp.instance.fsm.curStage == MG_GameApp.instance.mainGameStage)
            {
                SoundPlayer.Play(Sound.instance.SD_Bell_Sample2_01,true);
                yield return new waitTime(4000);
                SoundPlayer.StopMusic();
            }

            SoundPlayer.Play(Sound.instance.SD_16Free_01, false);
            
            m_gridSymbol[hitIndex].PlayFreeSymbolAnimation();
            m_gridSymbol[hitIndex+1].PlayFreeSymbolAnimation();
            
            while(isSymbolEffectPlaying)
            {
                yield return null;
            }
            yield return new waitTime(500);
        }
        
        /// <summary>
        /// Jackpot line: FindJPLineIndex gives the line holding symbolId. Every cell of that line
        /// is lit and framed, unlike _Show, which skips -1 positions. The jackpot sound then starts
        /// and the frames animate.
        /// </summary>
        private IEnumerator _PlayJpSymbolAnimation(int symbolId)
        {
            int lineIndex					= Utility.FindJPLineIndex(MG_GameApp.instance.m_cmdMainSpinAck.m_resultSymbols,symbolId);
            
            foreach(BulbCtl bulb in m_bulbVec)
            {
                bulb.Dark();
            }
            
            foreach(LineCtl line in m_lineVec)
            {
                line.Show(false);
            }
            
            foreach(FrameCtl frame in m_frameVec)
            {
                frame.Show(false);
            }
            
            foreach(SlotCtl grid in m_gridSymbol)
            {
                grid.SetSymbolDark(true);
            }
            
            // Only the bulb is lit; the LineCtl for this line stays hidden throughout.
            m_bulbVec[lineIndex%9].Light();
            int[] lineDefArray				= Define.LINE_DEF[lineIndex];
            
            for(int index = 0;index < lineDefArray.Length;index++)
            {
                m_gridSymbol[lineDefArray[index]].SetSymbolDark(false);
                m_frameVec[lineDefArray[index]].Show(true);
            }
            
            SoundPlayer.Play(Sound.instance.SD_09Line_01, false);
            
            yield return new waitTime(1000);
            SoundPlayer.Play(Sound.instance.SD_14WINj_01,true);
            
            foreach(LineCtl line in m_lineVec)
            {
                line.Show(false);
            }
            for(int index = 0;index < lineDefArray.Length;index++)
            {
                // FrameCtl.Play starts each frame's loop from its first frame.
                m_frameVec[lineDefArray[index]].Play();
            }
            yield return new waitTime(1200);
        }

		/// <summary>
		/// Undarkens every winning cell of every stored line, with no frames, bulbs or sounds. It
		/// reads m_playScript as the last Play left it, so right lines already carry their +9
		/// offset.
		/// </summary>
		private void _LightUpLineWinSymbol() //把中奖线上所有符号点亮
		{
			for(int index = 0; index < m_playScript.Count; index++)
			{
				int lineIndex							= m_playScript[index].m_index;
				int[] def								= Define.LINE_DEF[lineIndex];
				for(int slotId = 0; slotId < m_playScript[index].m_slotIds.Count; slotId++)
				{
					if(m_playScript[index].m_slotIds[slotId] == -1) //为空代表不连续
					{
						continue;
					}
					
					int slotIndex						= def[slotId];

					m_gridSymbol[slotIndex].SetSymbolDark(false);
				}
			}
		}
		
		/// <summary>
		/// Final look: all lines at once, each bulb flashing and each winning cell framed and
		/// animated. A cell on several lines gets Play more than once, which FrameCtl ignores while
		/// it is already running.
		/// </summary>
		private void _PlayFinal()
		{
			foreach(BulbCtl bulb in m_bulbVec)
			{
				bulb.Dark();
			}
            
			foreach(LineCtl line in m_lineVec)
			{
				line.Show(false);
			}
            
			foreach(FrameCtl frame in m_frameVec)
			{
				frame.Show(false);
			}
			
			foreach(SlotCtl grid in m_gridSymbol)
			{
				grid.SetSymbolDark(true);
			}

			for(int index = 0; index < m_playScript.Count; index++)
			{
				int lineIndex							= m_playScript[index].m_index;
				
				m_bulbVec[lineIndex%9].Flash();
				
				int[] def								= Define.LINE_DEF[lineIndex];
				for(int slotId = 0; slotId < m_playScript[index].m_slotIds.Count; slotId++)
				{
					if(m_playScript[index].m_slotIds[slotId] == -1) //为空代表不连续
					{
						continue;
					}
					
					int slotIndex						= def[slotId];
					m_frameVec[slotIndex].Show(true);
					m_frameVec[slotIndex].Play();
					m_gridSymbol[slotIndex].PlayLineSymbolAnimation();
				}
			}
			
			m_bePlayLinePattern						= false;
			
			// Cleared before use so the callback runs once; m_beEnableCb stays set here.
			Action cb								= m_playFinishCb;
			m_playFinishCb							= null;
			
			if(cb != null && m_beEnableCb)
			{
				cb();
			}
		}
        
		private	List<LineCtl>	m_lineVec;
		private	List<BulbCtl>	m_bulbVec;
		private	List<FrameCtl>	m_frameVec;
        private	List<SlotCtl>	m_gridSymbol;
        private	List<AudioClip> m_lineHitSd					= new List<AudioClip>();

		private Action			m_playFinishCb;
		private bool			m_beEnableCb;

		private int				m_showIndex;
		private bool			m_bePlayLinePattern;

        private bool			m_beSymbolGreetingEnd;
        
		/// <summary>
		/// Win lines of the current Play, left then right; m_showIndex is the next entry _Show will
		/// present.
		/// </summary>
		private List<ST_WinLine> m_playScript				= new List<ST_WinLine>();


	}
}
