/*
 * Plays a Sun Temple statue's sequence: it moves the statue to the sequence's position, loads the
 * frames from the bonus atlas the sequence names, then holds the sequence paused, plays it from
 * its first frame, or plays on from startFrame.
 */
using UnityEngine;

/// <summary>
/// A statue of the Sun Temple's level 3: it plays its sequence from the bonus atlases at the sequence's
/// position.
/// </summary>
[RequireComponent(typeof(AmazonStar_UISpriteAnimation))]
public class AmazonStar_Bouns03_StatueControl : AmazonStar_Bouns_SymbolControlTemplate
{
    public AmazonStar_Bouns03_GameControl m_bouns03_GameControl;
    public UIButton m_Button;

    public override void PlaySymbolAnime(bool isLoop, AmazonStar_AnimeInfo animeInfo, bool needCallBackWhenEnd = false,
        bool needPlay = true, int startFrame = 0, int loopTime = 0)
    {
        // The running sequence is paused before its play info is swapped.
        m_spriteAnimeTool.Pause();
        m_animeOfPlaying = animeInfo;
        m_spriteAnimeTool.enabled = true;
        transform.localPosition = animeInfo.m_position;
        // The end callback is passed only when asked for, so bounsSCAnimeDone fires only for
        // sequences loaded with needCallBackWhenEnd.
        m_spriteAnimeTool.ChangePlayInfo(isLoop, loopTime, m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.m_atlasOfBounsGame[animeInfo.m_indexOfAtlasOfAnime]
            , animeInfo.m_strOfAnimePrefix, animeInfo.m_intOfMinOfAnimeFrame, animeInfo.m_intOfMaxOfAnimeFrame, animeInfo.m_spFrame, startFrame,
            0, null, needCallBackWhenEnd ? CallBackWhenAnimeEnd : (AmazonStar_UISpriteAnimation.cbFunc)null);
        if (!needPlay)
        {
            m_spriteAnimeTool.Pause();
        }
        else if (startFrame == 0)
        {
            m_spriteAnimeTool.ResetToBeginning(false, true);
        }
        else
        {
            m_spriteAnimeTool.JustPlay();
        }
    }
}
