/*
 * Runs registered callbacks once per frame from one shared instance. A driver calls CallItemUpdate
 * with the elapsed time. That method snapshots the registered list, updates each item, then moves
 * finished items to a recycle stack, which _GetItem draws on for later registrations. A delegate
 * can be registered only once at a time. Remove nulls its entry in the current snapshot, so a
 * callback removed mid-frame does not run later in that frame.
 */
using System.Collections.Generic;
using System;

namespace DraraLio
{
    class Call
    {
        /// <summary>
        /// Created by the instance getter on first use, so every caller shares the same
        /// registrations.
        /// </summary>
        static Call m_instance;

        //存储更新的委托
        List<CallbackItem> m_cbVec;

        //存储每帧执行的委托
        List<CallbackItem> m_exeVec;

        //存储回收的实体
        Stack<CallbackItem> m_recycle;

        //帧时间点从开始到结束所经历的时间
        int m_passTime;

        public Call()
        {
            m_cbVec = new List<CallbackItem>();
            m_exeVec = new List<CallbackItem>();
            m_recycle = new Stack<CallbackItem>();
            m_passTime = 0;
        }

        public static Call instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new Call();
                }

                return m_instance;
            }
        }

        //每帧执行的委托列表
        public void CallItemUpdate(int passTime)
        {
            m_passTime = passTime;

            m_exeVec.Clear();
            m_exeVec.AddRange(m_cbVec);    //该步骤为了保证每帧只执行一次，否则更新委托后执行下一个更新委托会造成同一帧上执行两次的问题

            //更新CallItem数据
            for (int i = 0, icnt = m_exeVec.Count; i < icnt; ++i)
            {
                // An item removed earlier in this frame is null here, even if it was reused.
                if (m_exeVec[i] != null)
                {
                    m_exeVec[i].Update(passTime);
                }
            }

            //回收该帧已执行的次数完毕的CallItem
            for (int i = m_cbVec.Count - 1; i >= 0; --i)
            {
                // The loop runs from the end, so RemoveAt only shifts items that were already
                // checked.
                if (m_cbVec[i].IsFinish())
                {
                    m_recycle.Push(m_cbVec[i]);
                    m_cbVec.RemoveAt(i);
                }
            }
        }

        //获取空白CallItem实体
        private CallbackItem _GetItem()
        {
            // A recycled item keeps its old values, so every caller passes it to Reset before
            // adding it.
            if (m_recycle.Count > 0)
            {
                return m_recycle.Pop();
            }
            else
            {
                return new CallbackItem();
            }
        }

        //判断某CallItem是否在存储更新的数据中
        //防止一个方法同时存储在了每帧执行与时间间隔执行中
        private bool _IsAdded(Action<ICallItem> cb)
        {
            for (int i = 0; i < m_cbVec.Count; ++i)
            {
                // Delegate equality compares target and method. Two separately created delegates
                // for the same instance method, like the ones MGSpriteAnimationEx passes, count as
                // one callback.
                if (m_cbVec[i].cb == cb)
                {
                    return true;
                }
            }

            return false;
        }

        //每帧执行的委托
        public void AddUpdate(Action<ICallItem> cb, int exeCounts = 0, object arg = null)
        {
            // A callback that is already registered is ignored, even if this call asks for a
            // different count or argument. Remove it first to change its settings.
            if (_IsAdded(cb)) return;

            CallbackItem item = _GetItem();
            item.Reset(1, cb, 0, exeCounts, 0, 0, arg);

            m_cbVec.Add(item);
        }

        //间隔delayMs执行一次委托
        public void AddTimeUpdate(Action<ICallItem> cb, int exeCounts, int delayMs, object arg = null)
        {
            if (_IsAdded(cb)) return;

            CallbackItem item = _GetItem();
            item.Reset(2, cb, 0, exeCounts, delayMs, 0, arg);

            m_cbVec.Add(item);
        }

        public void NextUpdate(Action<ICallItem> cb)
        {
            if (_IsAdded(cb)) return;

            CallbackItem item = _GetItem();
            // Registers a single execution, with the same first argument as AddUpdate. The
            // callback runs on a later CallItemUpdate and is recycled once IsFinish reports it
            // done.
            item.Reset(1, cb, 0, 1, 1, 0, null);

            m_cbVec.Add(item);
        }

        public void Remove(Action<ICallItem> cb)
        {
            for (int i = 0; i < m_cbVec.Count; ++i)
            {
                if (m_cbVec[i].cb == cb)
                {
                    // The snapshot slot is nulled rather than removed, so the index loop in
                    // CallItemUpdate keeps its count and positions.
                    int exeIndex = m_exeVec.IndexOf(m_cbVec[i]);
                    if (exeIndex != -1)
                    {
                        m_exeVec[exeIndex] = null;
                    }
                    m_recycle.Push(m_cbVec[i]);
                    m_cbVec.RemoveAt(i);
                    // Stops at the first match, since _IsAdded keeps each delegate registered at
                    // most once.
                    break;
                }
            }
        }

        /// <summary>
        /// Recycles every item and nulls the whole snapshot. When called from inside a callback,
        /// the remaining callbacks of the current frame do not run.
        /// </summary>
        public void RemoveAll()
        {
            for (int i = 0, icnt = m_cbVec.Count; i < icnt; ++i)
            {
                m_recycle.Push(m_cbVec[i]);
            }

            for (int i = 0, icnt = m_exeVec.Count; i < icnt; ++i)
            {
                m_exeVec[i] = null;
            }

            m_cbVec.Clear();
        }
    }
}
