using Gt2.Common;
using AmazonStar;

/// <summary>
/// Builds the client's requests and sends them through iG_cmdSender to the game server.
/// </summary>
public class AmazonStar_Join_Send
{
    private static AmazonStar_Join_Send m_Instance = new AmazonStar_Join_Send();
    public static AmazonStar_Join_Send Instance
    {
        get { return m_Instance; }
    }

    public void init()
    {
        iG_cmdSender.Instance.setSendConnectFunc(AmazonStarClient.Instance.SendCommand);
    }

    // AS_U2G_SPIN_REQ: the total bet, in server units.
    public void Send_MainGame_Spin(int totalBet)
    {
        Command cmd = new Command((uint)AmazonStar_Protocol.AS_U2G_SPIN_REQ);
        cmd.WriteInt32(totalBet);
        iG_cmdSender.Instance.SendToServerCommand(cmd);
    }

    public void Send_MainGame_Spin_Settle()
    {
        iG_cmdSender.Instance.SendToServerCommand(new Command((uint)AmazonStar_Protocol.AS_U2G_SPIN_SETTLE_REQ));
    }

    public void Send_FreeGame_Spin()
    {
        iG_cmdSender.Instance.SendToServerCommand(new Command((uint)AmazonStar_Protocol.AS_U2G_FREE_REQ));
    }

    public void Send_FreeGame_Spin_Settle()
    {
        iG_cmdSender.Instance.SendToServerCommand(new Command((uint)AmazonStar_Protocol.AS_U2G_FREE_SETTLE_REQ));
    }

    // AS_U2G_SUNTEMPLE_REQ: the symbol picked in the level shown (0 asks for the reward in level 3's end).
    public void Send_SunTempleSelect(int select)
    {
        Command cmd = new Command((uint)AmazonStar_Protocol.AS_U2G_SUNTEMPLE_REQ);
        cmd.WriteInt32(select);
        iG_cmdSender.Instance.SendToServerCommand(cmd);
    }

    public void Send_SunTempleSelect_Settle()
    {
        iG_cmdSender.Instance.SendToServerCommand(new Command((uint)AmazonStar_Protocol.AS_U2G_SUNTEMPLE_SETTLE_REQ));
    }
}
