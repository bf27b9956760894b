using UnityEngine;

/// <summary>
/// Base of the Sun Temple's pickable symbols (totems and statues): their sprite animator and the two
/// callbacks a level hooks, one at the end of a sequence and one for the totems' glow chain.
/// </summary>
public class AmazonStar_Bouns_SymbolControlTemplate : MonoBehaviour
{
    public delegate void bounsSCcallBack();
    public bounsSCcallBack bounsSCAnimeForSpLoop;
    public bounsSCcallBack bounsSCAnimeDone;

    public AmazonStar_AnimeInfo m_animeOfPlaying;
    public AmazonStar_UISpriteAnimation m_spriteAnimeTool;

    protected void CallBackWhenAnimeEnd()
    {
        if (bounsSCAnimeDone != null)
        {
            bounsSCAnimeDone();
        }
    }

    protected void CallBackWhenForSpLoop()
    {
        if (bounsSCAnimeForSpLoop != null)
        {
            bounsSCAnimeForSpLoop();
        }
    }

    // Shows one frame of the loaded sequence.
    public void ChangeFrame(int frame)
    {
        m_spriteAnimeTool.ChangeSprite(frame);
    }

    public void JustPlaySymbolAnime()
    {
        m_spriteAnimeTool.JustPlay();
    }

    public void AnimeResetToBeginning(bool play = false)
    {
        m_spriteAnimeTool.ResetToBeginning(false, play);
    }

    // Each symbol loads its sequence from its own level's atlases.
    public virtual void PlaySymbolAnime(bool isLoop, AmazonStar_AnimeInfo animeInfo, bool needCallBackWhenEnd = false, bool needPlay = true, int startFrame = 0, int loopTime = 0)
    {
    }
}
