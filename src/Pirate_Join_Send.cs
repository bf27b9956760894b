/*
 * Builds the spin and settle requests and hands them to iG_cmdSender. init must run before any
 * send, so the sender forwards through Pirate_Client's SendCommand.
 */
using Gt2.Common;
using P = Pirate_Client.Protocol;

/// <summary>
/// Sends the game's requests to the server through iG_cmdSender.
/// </summary>
public class Pirate_Join_Send
{
    private static Pirate_Join_Send m_Instance = new Pirate_Join_Send();
    public static Pirate_Join_Send Instance
    {
        get { return m_Instance; }
    }

    public void init()
    {
        iG_cmdSender.Instance.setSendConnectFunc(Pirate_Client.Instance.SendCommand);
    }

    public void Send_Spin(int lineBet)
    {
        Command cmd = new Command((uint)P.SPIN_REQ);
        // The caller passes the total bet over the 20 lines, so a total bet of 400 sends 20.
        cmd.WriteObject(new Pirate_SpinReq { m_iLineBet = lineBet });
        iG_cmdSender.Instance.SendToServerCommand(cmd);
    }

    public void Send_Settle()
    {
        iG_cmdSender.Instance.SendToServerCommand(new Command((uint)P.SETTLE_REQ));
    }
}
