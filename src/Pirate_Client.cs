using Gt2.Common;

/// <summary>
/// The Pirate slot's client (game 3120): the server's commands go to Pirate_Join_Recv.
/// </summary>
public class Pirate_Client : GameClient
{
    public const int GAME_ID = 3120;
    public const string GAME_NAME = "IG_Pirate";

    // Command types, client to server (REQ) and back (ACK)
    public enum Protocol : uint
    {
        JOIN_LOBBY_COMPLETE = 1,
        SPIN_REQ,
        SPIN_ACK,
        SETTLE_REQ,
        SETTLE_ACK,
    }

    private static Pirate_Client m_Instance = new Pirate_Client();
    public static Pirate_Client Instance
    {
        get { return m_Instance; }
    }

    public override void OnCommand(Command cmd)
    {
        Pirate_Join_Recv.Instance.OnRecv(cmd);
    }
}
