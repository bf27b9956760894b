using Gt2.Common;
using iGame16;

/// <summary>
/// Reads the server's messages into AmazonStar_GameData, then calls the delegate the game manager (or the
/// bonus manager) hooked for it. The user's money arrives before each message, through the client.
/// </summary>
public class AmazonStar_Join_Recv
{
    private static AmazonStar_Join_Recv m_Instance = new AmazonStar_Join_Recv();
    public static AmazonStar_Join_Recv Instance
    {
        get { return m_Instance; }
    }

    public delegate void dgCallback();
    public dgCallback dgRecv_JoinLobbyComplete;
    public dgCallback dgRecv_MainGameSpinAck;
    public dgCallback dgRecv_MainGameSpinSettleAck;
    public dgCallback dgRecv_FreeGame;
    public dgCallback dgRecv_FreeGameSettle;
    public dgCallback dgRecv_SunTemple;
    public dgCallback dgRecv_SunTempleSettle;

    // AS_G2U_JOIN_LOBBY_COMPLETE: the theme setting, then the recover data. Sending is set up here.
    public void Recv_JoinLobbyComplete(Command data)
    {
        AmazonStar_GameData.m_ThemeSetting = data.ReadObject<iG16_ThemeSetting>();
        AmazonStar_GameData.m_recoverData = data.ReadObject<iG16_RecoverData>();
        AmazonStar_GameData.m_bJoinLobbyComplete = true;
        AmazonStar_Join_Send.Instance.init();
        Invoke(dgRecv_JoinLobbyComplete);
    }

    // AS_G2U_SPIN_ACK
    public void Recv_MainGameSpinAck(Command data)
    {
        AmazonStar_GameData.m_MainGameSpin = data.ReadObject<iG16_MainGameSpin>();
        Invoke(dgRecv_MainGameSpinAck);
    }

    // AS_G2U_SPIN_SETTLE_ACK
    public void Recv_MainGameSpinSettleAck(Command data)
    {
        AmazonStar_GameData.m_MainGameSpin = data.ReadObject<iG16_MainGameSpin>();
        Invoke(dgRecv_MainGameSpinSettleAck);
    }

    // AS_G2U_FREE_ACK
    public void Recv_FreeGame(Command data)
    {
        AmazonStar_GameData.m_FreeGame = data.ReadObject<iG16_FreeGame>();
        Invoke(dgRecv_FreeGame);
    }

    // AS_G2U_FREE_SETTLE_ACK
    public void Recv_FreeGameSettle(Command data)
    {
        AmazonStar_GameData.m_FreeGame = data.ReadObject<iG16_FreeGame>();
        Invoke(dgRecv_FreeGameSettle);
    }

    // AS_G2U_SUNTEMPLE_ACK
    public void Recv_SunTemple(Command data)
    {
        AmazonStar_GameData.m_SunTemple = data.ReadObject<iG16_SunTemple>();
        Invoke(dgRecv_SunTemple);
    }

    // AS_G2U_SUNTEMPLE_SETTLE_ACK
    public void Recv_SunTempleSettle(Command data)
    {
        AmazonStar_GameData.m_SunTemple = data.ReadObject<iG16_SunTemple>();
        Invoke(dgRecv_SunTempleSettle);
    }

    void Invoke(dgCallback callback)
    {
        if (callback != null)
        {
            callback();
        }
    }
}
