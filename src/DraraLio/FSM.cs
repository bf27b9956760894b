/*
 * Holds one current stage and switches stages only inside Update. ChangeStage records the next
 * stage. The next Update first runs the current stage's UpdateStage, then ends it, reports the new
 * stage to each listener, and starts the new one. Commands reach only the current stage, so any
 * sent between Start and the first Update are dropped.
 */
using System;
using System.Collections.Generic;

namespace DraraLio
{
    class FSM
    {
        private BaseStage m_curStage;
        private BaseStage m_nextStage;
        private List<Action<BaseStage>> m_stageChangeCb = new List<Action<BaseStage>>();
        
        public FSM()
        {
            
        }
        
        public void Start(BaseStage stage)
        {
            ChangeStage(stage);
        }
        
        public void ChangeStage(BaseStage stage)
        {
            // Only the last stage set before Update takes effect. Setting a stage from inside
            // StartStage queues another switch for the following Update.
            m_nextStage = stage;
        }
		
		public void OnCommand(Gt2.Common.Command cmd)
		{
			if(m_curStage != null)
			{
				m_curStage.OnCommand(cmd);
			}
		}
        
        public void AddOnStageChangeCb(Action<BaseStage> cb)
        {
            m_stageChangeCb.Add(cb);
        }

        public void Update()
        {
			if(m_curStage != null)
			{
                m_curStage.UpdateStage();
			}

            if(m_nextStage != null)
            {
				if(m_curStage != null)
				{
					m_curStage.EndStage();
				}
				
                m_curStage = m_nextStage;
                m_nextStage = null;
                
                // Listeners see the new stage before its StartStage runs.
                foreach(Action<BaseStage> a in m_stageChangeCb)
                {
                    a(m_curStage);
                }
                
				m_curStage.StartStage();
            }
        }
        
        public BaseStage curStage
        {
            get
            {
                return m_curStage;
            }
        }
    }
}
