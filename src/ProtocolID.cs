namespace Monkey3D
{
/// <summary>
/// Monkey3D command types. G2U: server to client; U2G: client to server (the two directions share numbers).
/// </summary>
public enum ProtocolID
{
    MONKEY3D_G2U_JOIN_LOBBY_COMPLETE = 0,
    MONKEY3D_G2U_JOIN_ROOM_ACK = 1,
    MONKEY3D_G2U_GAME_BETTING = 2,
    MONKEY3D_G2U_GAME_STOP_BETTING = 3,
    MONKEY3D_G2U_GAME_DRAWING = 4,
    MONKEY3D_G2U_GAME_RESULTING = 5,
    MONKEY3D_G2U_BET_ACK = 10,

    MONKEY3D_U2G_JOIN_ROOM_REQ = 1,
    MONKEY3D_U2G_GAME_DRAWING_ACK = 4,
    MONKEY3D_U2G_GAME_RESULTING_ACK = 5,
    MONKEY3D_U2G_BET_REQ = 10,
    MONKEY3D_U2G_CHEAT_REQ = 30,
    MONKEY3D_U2G_CLIENT_LOG = 40,
}
}
