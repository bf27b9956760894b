using UnityEngine;
using iGame16;

/// <summary>
/// The Sun Temple bonus: loads its levels, sends the player's picks, hands the server's answer to the level
/// on show (key, prize or game over) and ends the bonus with its settle, after which the game fades back to
/// the main game with the temple's total.
/// </summary>
public class AmazonStar_BounsManager : MonoBehaviour
{
    /// <summary>
    /// One state a level; STATE_4 is level 3 won, waiting for the gold reward from the server.
    /// </summary>
    public enum BounesGameState
    {
        BOUNES_GAME_STATE_NONE,
        BOUNES_GAME_STATE_1,
        BOUNES_GAME_STATE_2,
        BOUNES_GAME_STATE_3,
        BOUNES_GAME_STATE_4
    }

    public BounesGameState m_bounesGameStateNow = BounesGameState.BOUNES_GAME_STATE_NONE;
    public AmazonStar_GameManager m_GameManager;
    public AmazonStar_Bouns_GameControlTemplate[] m_bounsLvControl;
    public GameObject m_gObjLabelOfThisWin;
    public bool m_bCanPlaySound = false;

    int m_iLevelNow;
    int m_iIndexOfSelect;

    // Level 3 (the reward) shows the last level's statues, locked.
    public void LoadBounsLevel(int level, bool needWaitTransform)
    {
        m_iLevelNow = Mathf.Min(level, m_bounsLvControl.Length - 1);
        m_bounesGameStateNow = (BounesGameState)(level + 1);
        for (int i = 0; i < m_bounsLvControl.Length; i++)
        {
            if (i != m_iLevelNow)
            {
                m_bounsLvControl[i].gameObject.SetActive(false);
            }
        }
        m_bounsLvControl[m_iLevelNow].LevelBegin(needWaitTransform);
    }

    public void OnSymbolClick(int level, int id)
    {
        m_iLevelNow = level;
        m_iIndexOfSelect = id;
        AmazonStar_Join_Send.Instance.Send_SunTempleSelect(id);
    }

    // The answer to a pick, or in STATE_4 the gold reward.
    public void After_Recv_SunTemple()
    {
        iG16_SunTemple sunTemple = AmazonStar_GameData.m_SunTemple;
        if (m_bounesGameStateNow == BounesGameState.BOUNES_GAME_STATE_4)
        {
            ((AmazonStar_Bouns03_GameControl)m_bounsLvControl[2]).AfterGetLevel5FromServer(sunTemple.m_iThisWin);
            return;
        }
        int result = sunTemple.m_vecSunTempleButton[m_iIndexOfSelect];
        bool isKey = result == (int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_1_SUN;
        if (isKey && m_iLevelNow == m_bounsLvControl.Length - 1)
        {
            m_bounesGameStateNow = BounesGameState.BOUNES_GAME_STATE_4;
        }
        m_bounsLvControl[m_iLevelNow].m_listOfResultNext = sunTemple.m_vecSunTempleButton;
        m_bounsLvControl[m_iLevelNow].ShowEffect(isKey, result == (int)AmazonStar_Define.AmazonStar_BounsSymbolID.SYMBOL_SUNTEMPLE_5_EXIT, sunTemple.m_iThisWin);
    }

    public void EndBouns()
    {
        AmazonStar_Join_Send.Instance.Send_SunTempleSelect_Settle();
    }

    // Run on the game manager: ResetBouns turns this object off during the fade.
    public void After_Recv_SunTempleSettle()
    {
        m_GameManager.SetGameState(AmazonStar_GameData.m_SunTemple.m_iNextGameState);
        m_GameManager.StartCoroutine(m_GameManager.DelayAndFadeOutToMainGame(0.5f, (float)AmazonStar_GameData.m_SunTemple.m_iTotalWin / m_GameManager.GetTotalBetThisTime));
    }

    public void CanPlaySound()
    {
        m_bCanPlaySound = true;
    }

    public void PlayBGM()
    {
        m_bounsLvControl[m_iLevelNow].PlayBGM();
    }

    // The temple's running total, on the slot bar's win field.
    public void ShowTotalWin()
    {
        m_GameManager.GlobalResource.SlotBar.SetWinMoneyNow(AmazonStar_GameData.m_SunTemple.m_iTotalWin);
    }

    public void ResetBouns()
    {
        for (int i = 0; i < m_bounsLvControl.Length; i++)
        {
            m_bounsLvControl[i].ResetStage();
        }
        m_bounesGameStateNow = BounesGameState.BOUNES_GAME_STATE_NONE;
        m_bCanPlaySound = false;
        gameObject.SetActive(false);
    }
}
