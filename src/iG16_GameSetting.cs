namespace iGame16
{
    /// <summary>
    /// The game's own settings. The client keeps a holder for them but reads none, so nothing is sent.
    /// </summary>
    public class iG16_GameSetting
    {
    }
}
