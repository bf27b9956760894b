using UnityEngine;

namespace DraraLio
{
	/// <summary>
	/// The button bar: Spin, Stop, Bet and Info buttons, and the money, bet, win and free-spin labels. The win
	/// meter rolls up to what is added to it.
	/// </summary>
	class BtnBarCtl : MonoBehaviour
	{
		[SerializeField] private GameObject m_spinBtn;
		[SerializeField] private GameObject m_stopBtn;
		[SerializeField] private GameObject m_betBtn;
		[SerializeField] private GameObject m_infoBtn;
		[SerializeField] private GameObject m_infoCloseBtn;
		[SerializeField] private UILabel m_money;
		[SerializeField] private UILabel m_bet;
		[SerializeField] private UILabel m_win;
		[SerializeField] private UILabel m_free;

		public System.Action onSpin;
		public System.Action onStop;

		private int m_moneyValue;
		private RollingValue m_winRoll = new RollingValue(new double[][]{new double[]{100, 5}, new double[]{1000, 50}, new double[]{10000, 500}});

		private void Start()
		{
			UIEventListener.Get(m_spinBtn).onClick = go => onSpin();
			UIEventListener.Get(m_stopBtn).onClick = go => onStop();
			UIEventListener.Get(m_betBtn).onClick = go => MG_GameApp.instance.NextLineBet();
			UIEventListener.Get(m_infoBtn).onClick = go => MG_GameApp.instance.m_infoPageCtl.PlayShow(null);
			UIEventListener.Get(m_infoCloseBtn).onClick = go => MG_GameApp.instance.m_infoPageCtl.PlayHide(true);
			// Nothing to press until a stage sets the buttons.
			SetButtons(false, false);
			SetFreeCount(-1);
		}

		private void Update()
		{
			m_winRoll.UpdateRolling();
			m_win.text = ((int)m_winRoll.viewValue).ToString();
		}

		public int money
		{
			get { return m_moneyValue; }
			set
			{
				m_moneyValue = value;
				m_money.text = value.ToString();
			}
		}

		public int winMoney
		{
			get { return (int)m_winRoll.destValue; }
		}

		public void SetBet(int totalBet)
		{
			m_bet.text = totalBet.ToString();
		}

		/// <summary>
		/// Spin and Bet go together; Stop shows while the reels can be stopped.
		/// </summary>
		public void SetButtons(bool beSpin, bool beStop)
		{
			m_spinBtn.SetActive(beSpin);
			m_betBtn.SetActive(beSpin);
			m_stopBtn.SetActive(beStop);
		}

		/// <summary>
		/// Free spins left, shown in the free game only (below 0 hides it).
		/// </summary>
		public void SetFreeCount(int count)
		{
			m_free.gameObject.SetActive(count >= 0);
			m_free.text = "FREE " + count;
		}

		public void ResetWin()
		{
			m_winRoll.SetFrom(0);
		}

		public void AddSlotBarWinMoney(int amount, bool beRolling)
		{
			m_winRoll.Rolling(m_winRoll.destValue + amount);
			if(!beRolling)
			{
				m_winRoll.SetFrom(m_winRoll.destValue);
			}
		}
	}
}
