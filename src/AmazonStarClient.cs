using Gt2.Common;

namespace AmazonStar
{
    /// <summary>
    /// Game 3204's client on the lobby connection: it hands each server command to dgOnCommand.
    /// </summary>
    public class AmazonStarClient : GameClient
    {
        private static AmazonStarClient m_Instance = new AmazonStarClient();
        public static AmazonStarClient Instance
        {
            get { return m_Instance; }
        }

        public delegate void delegateRecvCmd(Command cmd);
        public delegateRecvCmd dgOnCommand;

        public override void OnCommand(Command cmd)
        {
            if (dgOnCommand != null)
            {
                dgOnCommand(cmd);
            }
        }
    }
}
