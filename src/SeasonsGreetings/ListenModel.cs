/*
 * Runs the near-win cue across the reels: each time the caller reports a stopped reel, the model
 * lights that reel's ring and plays a rising sound. The rings are the children of
 * Panel150_ListenFrame whose names start with f, sorted by x then y and indexed by the 0-based
 * reel id. The first three reports step READY to HIT_1, LISTENING and LISTEN_SUCCESSED, playing
 * Play1, Play1 and Play2 with SD_b1 to SD_b3. Later reports keep Play2 and add SD_b4 or SD_b5.
 * Reset and Release hide the rings and return to READY.
 */
using System.Collections.Generic;
using DraraLio;
using UnityEngine;
using System;

namespace SeasonsGreetings
{
    /// <summary>
    /// 聽牌顯示表現
    /// </summary>
    /// <remarks>
    ///ST_NONE 不顯示聽牌元素
    ///ST_READY 聽牌元素已準備好了，但還沒有任何效果
    ///ST_HIT_1 第一次停輪提示“本輪有機會中獎”
    ///ST_LISTENING 開始停輪聽牌
    ///ST_LISTEN_SUCCESSED 聽牌成功
    /// 
    ///1.進入 ST_READY 元素已準備好了，等待開始聽牌時機
    ///2.滾輪停下通知聽牌，進入 ST_HIT_1 順序 1/2/3/4/5 都有中獎機會時進入
    ///3.由於部分輪停止中，本輪沒有任何停輪中獎機會，進入 ST_NONE
    ///4.新的一回合轉動停輪發現大部分輪都有中獎機會，進入 ST_READY
    ///5.相同 2/3 收到停輪聽牌，進入 ST_HIT_1
    ///6.收到停輪聽牌，進入 ST_LISTENING
    ///7.相同 5 收到停輪聽牌，進入 ST_LISTENING
    ///8.成功聽到兩次之上，進入 ST_LISTEN_SUCCESSED，一聽到成功就完成聽牌，結束流程
    ///9.由於部分輪停止中，本輪沒有任何停輪中獎機會，進入 ST_NONE
    /// 
    /// 結束聽牌後可以再次聽牌，要先透過 Reset() 才可以再次進入聽牌流程
    /// </remarks>
    public class ListenModel
    {
        public const int STATE_NONE = 0;
        public const int STATE_READY = 1;
        public const int STATE_HIT_1 = 2;
        public const int STATE_LISTENING = 3;
        public const int STATE_LISTEN_SUCCESSED = 4;

        int m_state;

        List<ListenFrame> m_frameVec;
        /// <summary>
        /// Counts reports since the last Reset or Release. Only the values 4 and 5 are checked, to
        /// pick the last two sounds.
        /// </summary>
        int m_hitCounter;    //聽牌機會次數

        public ListenModel()
        {
            m_state = STATE_NONE;
            _Initialize();
        }

        public int state { get { return m_state; } }

        void _Initialize()
        {
            // Builds only once. The constructor calls this while the state is still NONE.
            if (m_state != STATE_NONE)
            {
                return;
            }

            GameObject framePanel = GameObject.Find("Panel150_ListenFrame");
            GameObject[] gos = Utility.FindChildsStartWithName(framePanel, "f");
            Array.Sort(gos, Utility.SortGameObjectByXThenY);
            m_frameVec = new List<ListenFrame>();
            for (int i = 0; i < gos.Length; i++)
            {
                m_frameVec.Add(new ListenFrame(gos[i]));
            }
            m_hitCounter = 0;
            m_state = STATE_READY;
        }

        /// <summary>
        /// 重設，回到一開始的狀態
        /// </summary>
        public void Reset()
        {
            m_state = STATE_READY;
            foreach (var frame in m_frameVec)
            {
                frame.Show(false);
            }
            m_hitCounter = 0;
        }

        public void Release()
        {
            // Same as Reset, but it also stops the sounds started through SoundPlayer.
            m_state = STATE_READY;
            SoundPlayer.StopSound();
            foreach (var frame in m_frameVec)
            {
                frame.Show(false);
            }
            m_hitCounter = 0;
        }

        /// <summary>
        /// 某輪停輪
        /// </summary>
        /// <param name="id">0 起算</param>
        public void OnReelStoped(int id)
        {
            switch (m_state)
            {
                case STATE_NONE:
                    // NONE holds only until _Initialize finishes, so reports that arrive in it are
                    // ignored.
                    break;

                case STATE_READY:
                    m_state = STATE_HIT_1;
                    // id indexes m_frameVec directly, so it must be below the ring count.
                    m_frameVec[id].Show(true);
                    m_frameVec[id].Play1();
                    m_hitCounter++;
                    SoundPlayer.Play(Sound.instance.SD_b1);
                    break;

                case STATE_HIT_1:
                    m_state = STATE_LISTENING;
                    m_frameVec[id].Show(true);
                    m_frameVec[id].Play1();
                    m_hitCounter++;
                    SoundPlayer.Play(Sound.instance.SD_b2);
                    break;

                case STATE_LISTENING:
                    m_state = STATE_LISTEN_SUCCESSED;
                    m_frameVec[id].Show(true);
                    m_frameVec[id].Play2();
                    m_hitCounter++;
                    SoundPlayer.Play(Sound.instance.SD_b3);
                    break;

                case STATE_LISTEN_SUCCESSED:
                    m_frameVec[id].Show(true);
                    m_frameVec[id].Play2();
                    m_hitCounter++;
                    // For example, five reports play SD_b1, SD_b2, SD_b3, SD_b4 and SD_b5 in turn.
                    // A sixth report lights its ring without a sound.
                    if (m_hitCounter == 4)
                    {
                        SoundPlayer.Play(Sound.instance.SD_b4);
                    }
                    else if (m_hitCounter == 5)
                    {
                        SoundPlayer.Play(Sound.instance.SD_b5);
                    }
                    break;
            }
        }
    }
}
