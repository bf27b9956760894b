/*
 * Controls one clickable statue by driving its required `AmazonStar_UISpriteAnimation`.
 * `PlaySymbolAnime` swaps in an animation description, moves the statue to that animation's
 * position, loads frames from the bonus atlas named by the description, and then either plays or
 * holds the animation paused.
 */
using UnityEngine;

[RequireComponent(typeof(AmazonStar_UISpriteAnimation))]
public class AmazonStar_Bouns02_StatueControl : AmazonStar_Bouns_SymbolControlTemplate
{
    public AmazonStar_Bouns02_GameControl m_bouns02_GameControl;
    public UIButton m_Button;

    // Use this for initialization
    void Start()
    {
        // Starts from table entry 0 and caches the sprite tool; `RequireComponent` makes sure the
        // component is present.
        m_animeOfPlaying = AmazonStar_Define.BounsGame_SymbolAnime[0];
        m_spriteAnimeTool = GetComponent<AmazonStar_UISpriteAnimation>();
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// When `needCallBackWhenEnd` is true, the base class's `CallBackWhenAnimeEnd` is passed as the
    /// end callback. When `needPlay` is false, the animation stays paused so callers can set a
    /// still frame.
    /// </summary>
    public void PlaySymbolAnime(bool isLoop,AmazonStar_AnimeInfo animeInfo,bool needCallBackWhenEnd = false,
        bool needPlay = true,int startFrame = 0,int loopTime = 0)
    {
        // Pauses the tool first so the old animation does not keep running while its play info is
        // replaced.
        m_spriteAnimeTool.Pause();
        m_animeOfPlaying = animeInfo;
        m_spriteAnimeTool.enabled = true;
        transform.localPosition = animeInfo.m_position;
        if (needCallBackWhenEnd)
        {
            // The atlas is looked up through `m_bouns02_GameControl` and its manager, so that
            // reference must be set before any call.
            m_spriteAnimeTool.ChangePlayInfo(isLoop, loopTime, m_bouns02_GameControl.m_bounsManager.m_GameManager.GlobalResource.m_atlasOfBounsGame[animeInfo.m_indexOfAtlasOfAnime]
                , animeInfo.m_strOfAnimePrefix, animeInfo.m_intOfMinOfAnimeFrame, animeInfo.m_intOfMaxOfAnimeFrame, animeInfo.m_spFrame, startFrame,
                0, null, CallBackWhenAnimeEnd);
        }
        else
        {
            m_spriteAnimeTool.ChangePlayInfo(isLoop, loopTime, m_bouns02_GameControl.m_bounsManager.m_GameManager.GlobalResource.m_atlasOfBounsGame[animeInfo.m_indexOfAtlasOfAnime]
                , animeInfo.m_strOfAnimePrefix, animeInfo.m_intOfMinOfAnimeFrame, animeInfo.m_intOfMaxOfAnimeFrame, animeInfo.m_spFrame, startFrame,
                0, null, null);
        }
        if(!needPlay)
        {
            m_spriteAnimeTool.Pause();
        }
        else
        {
            // A start frame of 0 rewinds and plays from the beginning. Any other value plays on
            // from the `startFrame` already given to `ChangePlayInfo`.
            if(startFrame == 0)
            {
                m_spriteAnimeTool.ResetToBeginning(false, true);
            }
            else
            {
                m_spriteAnimeTool.JustPlay();
            }
        }
    }


    public void De()
    {
        Debug.Log("FFFFFFFFFFFFFFF GGGGGGGGGGGGGGGGGG");
    }
}
