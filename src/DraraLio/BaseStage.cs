using System;

namespace DraraLio
{
    /// <summary>
    /// Base of the game's stages, which FSM starts, updates, ends and hands server commands to.
    /// </summary>
    class BaseStage
    {
        public virtual void StartStage()
        {
        }

        public virtual void UpdateStage()
        {
        }

        public virtual void EndStage()
        {
        }

        public virtual void OnCommand(Gt2.Common.Command cmd)
        {
        }
    }
}
