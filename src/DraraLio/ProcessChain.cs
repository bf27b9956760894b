/*
 * Steps through a fixed list of actions, one per call. Initialize stores a validated list and
 * moves to ready, and Start runs the first action. Each Next runs the following action, wrapping
 * from the last back to the first. Reset returns to ready, and Release empties the chain so
 * Initialize is accepted again. A call made in the wrong state returns without doing anything.
 */
using System;
using System.Collections.Generic;

namespace DraraLio
{
    class ProcessChain
    {
        /// <summary>
        /// This value only needs to differ from the ready and play states.
        /// </summary>
        private const int STATE_NONE = 65534;
        private const int STATE_READY = 1;
        private const int STATE_PLAY = 2;
        
        private int m_state;
        private int m_curIndex;
        private List<Action> m_chain;
        
        public ProcessChain()
        {
            m_curIndex = 0;
            m_chain = new List<Action>();
            m_state = STATE_NONE;
        }
        
        /// <summary>
        /// 讀取一個流程鏈
        /// </summary>
        /// <param name="chain">Chain.</param>
        public void Initialize(Action[] chain)
        {
            //只可以操作一次，當執行完畢之後才能再操作一次
            if(m_state != STATE_NONE)
            {
                return;
            }

            // A null or empty array, a null entry or a repeated delegate rejects the whole chain and
            // leaves the state unchanged.
            if(chain == null || chain.Length == 0)
            {
                return;
            }
            
            int i = 0;
            for(i = 0 ; i < chain.Length ; ++ i)
            {
                if(chain[i] == null)
                {
                    return;
                }
            }
            
            for(i = 0 ; i < chain.Length ; ++ i)
            {
                for(int j = i + 1 ; j < chain.Length ; ++ j)
                {
                    // Uses delegate equality, so the same method on the same target listed twice
                    // rejects the chain.
                    if(chain[j] == chain[i])
                    {
                        return;
                    }
                }
            }

            m_chain.Clear();
            for(i = 0 ; i < chain.Length ; ++ i)
            {
                m_chain.Add(chain[i]);
            }

            m_state = STATE_READY;
        }

        /// <summary>
        /// 開始執行流程鏈
        /// </summary>
        public void Start()
        {
            if(m_state != STATE_READY)
            {
                return;
            }
            
            m_state = STATE_PLAY;
            m_curIndex = 0;
            // The first action runs inside Start. If it calls Next itself, the next action runs
            // nested inside this call.
            m_chain[m_curIndex].Invoke();
        }
        
        /// <summary>
        /// 下一個
        /// </summary>
        public void Next()
        {
            if(m_state != STATE_PLAY)
            {
                return;
            }
            
            ++ m_curIndex;
            if(m_curIndex >= m_chain.Count)
            {
                // With three actions, Next from index 2 goes to 3 and wraps to 0, so the chain
                // repeats until Reset or Release.
                m_curIndex %= m_chain.Count;
            }

            m_chain[m_curIndex].Invoke();
        }
        
        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            //播放中與準備階段才能重置
            if(m_state != STATE_PLAY && m_state != STATE_READY)
            {
                return;
            }
            
            m_state = STATE_READY;
            // -1 makes state return null until Start runs the first action again.
            m_curIndex = -1;
        }
        
        /// <summary>
        /// 返回當前執行序流程狀態
        /// </summary>
        /// <value>The state.</value>
        public Action state
        {
            get
            {
                // Returns null before Initialize, after Release and after Reset.
                if(m_chain.Count == 0 || m_curIndex < 0 || m_curIndex >= m_chain.Count)
                {
                    return null;
                }
                else
                {
                    return m_chain[m_curIndex];
                }
            }
        }

        public void Release()
        {
            // Returns to the initial state, which Initialize requires.
            m_state = STATE_NONE;
            m_chain.Clear();
            m_curIndex = 0;
        }
        
        
    }
}
