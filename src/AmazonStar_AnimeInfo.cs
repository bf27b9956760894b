using UnityEngine;

/// <summary>
/// One sprite sequence: the frames prefix+min .. prefix+max of an atlas (min > max plays backwards), the key
/// frame at which a spinning wheel swaps symbols (-1 = none) and, for bonus statues, where the sprite sits.
/// </summary>
public class AmazonStar_AnimeInfo
{
    public string m_animeName;
    public int m_indexOfAtlasOfAnime;
    public string m_strOfAnimePrefix;
    public int m_intOfMinOfAnimeFrame;
    public int m_intOfMaxOfAnimeFrame;
    public int m_spFrame;
    public Vector2 m_position;

    // The sixth value is 0 in every row of the tables and is not read.
    public AmazonStar_AnimeInfo(string name, int indexOfAtlas, string prefix, int minFrame, int maxFrame, int skipFrame, int spFrame)
    {
        m_animeName = name;
        m_indexOfAtlasOfAnime = indexOfAtlas;
        m_strOfAnimePrefix = prefix;
        m_intOfMinOfAnimeFrame = minFrame;
        m_intOfMaxOfAnimeFrame = maxFrame;
        m_spFrame = spFrame;
    }

    public AmazonStar_AnimeInfo(string name, int indexOfAtlas, string prefix, int minFrame, int maxFrame, int skipFrame, int spFrame, float x, float y)
        : this(name, indexOfAtlas, prefix, minFrame, maxFrame, skipFrame, spFrame)
    {
        m_position = new Vector2(x, y);
    }
}
