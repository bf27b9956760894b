/*
 * Hands each Monkey3D server command to the matching method of the shared join receiver. OnCommand
 * casts the command type to ProtocolID and passes the whole command on, and the receiver reads the
 * payload. Command types outside the seven cases are ignored.
 */
using Gt2.Common;

namespace Monkey3D
{
/// <summary>
/// The Monkey3D game client: hands each server message to its receiver.
/// </summary>
public class Monkey3D_Client : GameClient
{
    /// <summary>
    /// The instance is created once at type initialisation, so every caller shares the same client.
    /// </summary>
    private static Monkey3D_Client m_Instance = new Monkey3D_Client();
    public static Monkey3D_Client Instance
    {
        get
        {
            return m_Instance;
        }
    }

    public override void OnCommand( Command cmd )
    {
        Monkey3D_Join_Recv recv = Monkey3D_Join_Recv.Instance;
        // A type with no case here falls through the switch and does nothing.
        switch ( (ProtocolID)cmd.type )
        {
        case ProtocolID.MONKEY3D_G2U_JOIN_LOBBY_COMPLETE:   recv.Recv_JoinLobbyComplete( cmd );  break;
        case ProtocolID.MONKEY3D_G2U_JOIN_ROOM_ACK:         recv.Recv_JoinRoomAck( cmd );        break;
        case ProtocolID.MONKEY3D_G2U_GAME_BETTING:          recv.Recv_GameBetting( cmd );        break;
        case ProtocolID.MONKEY3D_G2U_BET_ACK:               recv.Recv_BetAck( cmd );             break;
        case ProtocolID.MONKEY3D_G2U_GAME_STOP_BETTING:     recv.Recv_StopBetting( cmd );        break;
        case ProtocolID.MONKEY3D_G2U_GAME_DRAWING:          recv.Recv_Drawing( cmd );            break;
        case ProtocolID.MONKEY3D_G2U_GAME_RESULTING:        recv.Recv_Resulting( cmd );          break;
        }
    }
}
}
