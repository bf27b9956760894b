/// <summary>
/// The Dolphin theme's server data; AmazonStar clears its join flag on a reconnect.
/// </summary>
public class Dolphin_GameData
{
    public static bool m_bJoinLobbyComplete = false;
}
