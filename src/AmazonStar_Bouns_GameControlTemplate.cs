using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the three Sun Temple levels. m_listOfResultNow holds each symbol's state (31 unopened, 32 key or
/// reward, 33-35 prize, 36 game over); the bonus manager puts the server's list after a pick in
/// m_listOfResultNext before it calls ShowEffect.
/// </summary>
public class AmazonStar_Bouns_GameControlTemplate : MonoBehaviour
{
    public AmazonStar_BounsManager m_bounsManager;
    public List<int> m_listOfResultNow;
    public List<int> m_listOfResultNext;

    protected int mIndexOfSelect;

    // Level sounds wait until the manager allows them (after the transition banner).
    public void PlaySound(AudioClip sound)
    {
        if (m_bounsManager.m_bCanPlaySound)
        {
            m_bounsManager.m_GameManager.GlobalResource.SoundManager.Play(sound);
        }
    }

    public virtual void LevelBegin(bool needWaitTransform)
    {
    }

    public virtual void LockAllBtn()
    {
    }

    public virtual void UnLockAllBtn()
    {
    }

    // A pick: remembered for ShowEffect, and no other pick until the result is shown.
    public virtual void OnSymbolClick(int ID)
    {
        mIndexOfSelect = ID;
        LockAllBtn();
    }

    public virtual void ShowEffect(bool nextStage, bool isGameOver, int winInThisSelect)
    {
    }

    public virtual void GoNextStage()
    {
    }

    public virtual void EndStage()
    {
    }

    public virtual void ResetStage()
    {
        mIndexOfSelect = 0;
        m_listOfResultNext = null;
    }

    public virtual void PlayBGM()
    {
    }
}
