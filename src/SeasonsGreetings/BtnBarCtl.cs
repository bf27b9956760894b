using UnityEngine;

namespace SeasonsGreetings {
    /// <summary>
    /// The button bar: the shared slot bar (Spin, Stop, bet) and top bar (money, help), and the win meter on the
    /// slot bar's win label, which rolls up to what is added to it.
    /// </summary>
    class BtnBarCtl : MonoBehaviour {
        public IG_SlotBar m_slotBar;
        public IG_TopBar m_topBar;
        public IG_NumberAnimation m_win;

        public void ResetWin() {
            m_win.SetTargetNumberNow(0);
        }

        public void AddSlotBarWinMoney(int money, bool beRolling) {
            if (beRolling) {
                m_win.SetTargetNumber(m_win.TargetNumber + money);
            } else {
                m_win.SetTargetNumberNow(m_win.TargetNumber + money);
            }
        }
    }
}
