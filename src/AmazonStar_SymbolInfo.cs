/// <summary>
/// A reel symbol: its id and the sequences it plays when landing, spinning, spinning fast and idling, with
/// the background sprite shown behind the idle sequence ("" = none).
/// </summary>
public class AmazonStar_SymbolInfo
{
    public int m_SymbolID;
    public AmazonStar_AnimeInfo m_AnimeTrun;
    public AmazonStar_AnimeInfo m_AnimeTrunFuzzy;
    public AmazonStar_AnimeInfo m_AnimeTrunFuzzyFast;
    public AmazonStar_AnimeInfo m_AnimeNormal;
    public string m_AnimeNorBG_Name;

    // The third value is 2 in every row of the tables and is not read.
    public AmazonStar_SymbolInfo(string name, int symbolID, int unused, AmazonStar_AnimeInfo turn, AmazonStar_AnimeInfo turnFuzzy,
        AmazonStar_AnimeInfo turnFuzzyFast, AmazonStar_AnimeInfo normal, string bgName)
    {
        m_SymbolID = symbolID;
        m_AnimeTrun = turn;
        m_AnimeTrunFuzzy = turnFuzzy;
        m_AnimeTrunFuzzyFast = turnFuzzyFast;
        m_AnimeNormal = normal;
        m_AnimeNorBG_Name = bgName;
    }
}
