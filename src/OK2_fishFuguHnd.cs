/*
 * Plays a random loop of swim and big-face animations. Swim makes the swim clip non-looping so
 * each pass ends in _onSwimOnce. There a 3-in-10 roll plays the to-big animation and then the
 * big-face clip; otherwise the swim repeats. After each big-face pass a 4-in-10 roll repeats it;
 * otherwise the to-big clip plays backwards and returns to Swim.
 */
using UnityEngine;
using ProjectSea;

/// <summary>
/// 八爪魚專用介面
/// </summary>
public class OK2_fishFuguHnd : OK2_fishHnd
{

    //==========================================================================
    public override void Swim()
    {
        base.Swim();

        //重設回呼
        m_AniScript.loop = false;
        m_AniScript.callWhenFinished = _onSwimOnce;
    }

    //==========================================================================
    private void _onSwimOnce()
    {
        //亂數是否為大臉
        int r = Random.Range(0, 10);
        if (r < 3)//30%機率打開大魚動畫
        {
            _ToBig(_onBigOK);
        }
        else
        {
            m_AniScript.ResetToBeginning(false);
            m_AniScript.enabled = true;
        }
    }

    //==========================================================================
    private void _onBigOK()
    {
        this._setAniInfo(m_atlas_get, m_aniInfo_Get);
        // The big-face clip plays at the swim clip's frame rate, not its own.
        m_AniScript.framesPerSecond = m_aniInfo_Swim.FPS;

        //臉部大動畫:
        m_AniScript.loop = false;
        m_AniScript.callWhenFinished = _onBigSwimOnce;
    }
    private void _onBigSwimOnce()
    {
        //亂數:
        int r = Random.Range(0, 10);
        if (r < 4)
        {
            m_AniScript.ResetToBeginning(false);
            m_AniScript.enabled = true;
        }
        else
        {
            _setAniInfo(m_atlas_toBig, m_aniInfo_ToBig);
            // Swapping the start and end indices makes the to-big clip play backward. With start 0
            // and 8 frames, temp is 7, so it runs from 7 down to 0.
            int						temp = m_AniScript.frames + m_AniScript.m_iStartIndex - 1;
            m_AniScript.m_iEndIndex = m_AniScript.m_iStartIndex;
            m_AniScript.m_iStartIndex = temp;
            m_AniScript.ResetToBeginning(false);
            m_AniScript.loop = false;
            m_AniScript.callWhenFinished = Swim;
        }
    }
}
