/*
 * Turns each server command into a call on Pirate_UIMgr by its type: the join data and the spin
 * result are read into their objects first, while a settle ack has no payload to read.
 */
using Gt2.Common;
using P = Pirate_Client.Protocol;

/// <summary>
/// Reads the server's commands and hands them to the game.
/// </summary>
public class Pirate_Join_Recv
{
    private static Pirate_Join_Recv m_Instance = new Pirate_Join_Recv();
    public static Pirate_Join_Recv Instance
    {
        get { return m_Instance; }
    }

    public void OnRecv(Command cmd)
    {
        // A command of any other type matches no case and is dropped.
        switch ((P)cmd.type)
        {
            case P.JOIN_LOBBY_COMPLETE: Pirate_UIMgr.Instance.OnJoin(cmd.ReadObject<Pirate_JoinInfo>()); break;
            case P.SPIN_ACK: Pirate_UIMgr.Instance.OnSpinAck(cmd.ReadObject<Pirate_SpinAck>()); break;
            case P.SETTLE_ACK: Pirate_UIMgr.Instance.OnSettleAck(); break;
        }
    }
}
