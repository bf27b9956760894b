using iGame16;

/// <summary>
/// What the server sent last, one holder a message; AmazonStar_Join_Recv fills them.
/// </summary>
public class AmazonStar_GameData
{
    public static bool m_bJoinLobbyComplete = false;

    public static iG16_ThemeSetting m_ThemeSetting;
    public static iG16_GameSetting m_gameSetting;
    public static iG16_RecoverData m_recoverData;
    public static iG16_MainGameSpin m_MainGameSpin;
    public static iG16_FreeGame m_FreeGame;
    public static iG16_SunTemple m_SunTemple;
}
