/*
 * Maps a button state of the slot bar to its enable and visibility settings. setSlotBtnStu starts
 * every flag at a default: all buttons disabled, the spin button visible, the start and take
 * buttons hidden, and auto-spin shown when isAutoSpin is set. It then changes the few flags the
 * state needs and applies all eight to the bar. The bar is fetched lazily from Pirate_UIMgr
 * through the shared instance, and the call does nothing while it is unavailable.
 */
using UnityEngine;

/* 玩家滾輪筆操作與操作按鍵的狀態設置 */

public class Pirate_SlotBtnMgr
{
    private IG_SlotBar m_SlotBar;

    /* Singleton */
    private static Pirate_SlotBtnMgr m_Instance = new Pirate_SlotBtnMgr();
    public static Pirate_SlotBtnMgr Instance
    {
        get
        {
            return m_Instance;
        }
    }

    //===============================================

    //按鈕狀態
    public enum Status
    {
        DISABLE = 0,
        WAIT_TO_SPIN,
        WAIT_TO_STOP,
        WAIT_TO_START,
        START_UNENABLE,
        WAIT_TO_TAKE
    }

    //按鈕啟用 , 參數1-當下狀態 , 參數2-是否參數自動轉
    public void setSlotBtnStu(Status state, bool isAutoSpin = false)
    {
        // The bar is looked up again on each call until it is found, then cached.
        if (m_SlotBar == null) m_SlotBar = Pirate_UIMgr.Instance.SlotBar;
        if (m_SlotBar == null) return;

        bool bPositiveNegativeBtnsDisable = true;
        bool bSpinBtnDisable = true;
        bool bSpinBtnActive = true;
        bool bStartBtnDisable = true;
        bool bStartBtnActive = false;
        bool bTakeBtnDisable = true;
        bool bTakeBtnActive = false;
        bool bAutoSpinBtnActive = isAutoSpin;

        switch (state)
        {
            case Status.DISABLE:
                {

                }
                break;
            case Status.WAIT_TO_SPIN: //開始按鈕
                {
                    // The plus and minus buttons unlock only when not auto-spinning; WAIT_TO_SPIN
                    // with auto-spin, for example, keeps them disabled but enables spin.
                    bPositiveNegativeBtnsDisable = isAutoSpin;
                    bSpinBtnDisable = false;
                }
                break;
            case Status.WAIT_TO_STOP: //啟動後按停止按鈕
                {
                    bSpinBtnDisable = false;
                }
                break;
            case Status.WAIT_TO_START: //默認結果轉到一秒後
                {
                    bSpinBtnActive = false;
                    bStartBtnDisable = false;
                    bStartBtnActive = true;
                    bAutoSpinBtnActive = false;
                }
                break;
            // Same visibility as WAIT_TO_START, but the start button stays disabled.
            case Status.START_UNENABLE:
                {
                    bSpinBtnActive = false;
                    bStartBtnActive = true;
                    bAutoSpinBtnActive = false;
                }
                break;
            case Status.WAIT_TO_TAKE: //如果不是自動轉與無中獎
                {
                    bTakeBtnDisable = false;
                    bTakeBtnActive = true;
                    bAutoSpinBtnActive = false;
                }
                break;
        }

        // All eight setters run for every state, so no setting carries over from the previous
        // state.
        m_SlotBar.SetPositiveNegativeBtnsDisable(bPositiveNegativeBtnsDisable);
        m_SlotBar.SetSpinBtnDisable(bSpinBtnDisable);
        m_SlotBar.SetSpinBtnActive(bSpinBtnActive);
        m_SlotBar.SetStartBtnDisable(bStartBtnDisable);
        m_SlotBar.SetStartBtnActive(bStartBtnActive);
        m_SlotBar.SetTakeBtnDisable(bTakeBtnDisable);
        m_SlotBar.SetTakeBtnActive(bTakeBtnActive);
        m_SlotBar.SetAutoSpinBtnActive(bAutoSpinBtnActive);
    }
}
