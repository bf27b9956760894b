// The shared pieces of a slot theme's scene, for any theme to reuse in its Build(): the top bar, the slot bar,
// the message box (TopViewModel) and the sound manager, each with the child objects that its fields name.
// Buttons carry their object's name as sprite, and that name with "_off" while disabled.
using UnityEngine;

namespace Example
{
	public static class SlotBars
	{
		/// <summary>"TopBar": MoneyLabel (rolling), HomeBtn, InfoBtn.</summary>
		public static IG_TopBar TopBar()
		{
			var go = new GameObject("TopBar");
			var bar = go.AddComponent<IG_TopBar>();
			bar.m_numMoney = Scene.Label("MoneyLabel", go.transform).gameObject.AddComponent<IG_NumberAnimation>();
			bar.m_btnHome = Button(go.transform, "HomeBtn");
			bar.m_btnInfo = Button(go.transform, "InfoBtn");
			return bar;
		}

		/// <summary>"SlotBar" of lineNum lines: BetLabel, TotalBetLabel, WinLabel, SpinBtn, StopBtn, StartBtn,
		/// TakeBtn, PlusBtn, MinusBtn, AutoBtn, AutoSpinBtn.</summary>
		public static IG_SlotBar SlotBar(int lineNum)
		{
			var go = new GameObject("SlotBar");
			var bar = go.AddComponent<IG_SlotBar>();
			Transform t = go.transform;
			bar.m_iLineNum = lineNum;
			bar.m_lblLineBet = Scene.Label("BetLabel", t);
			bar.m_lblTotalBet = Scene.Label("TotalBetLabel", t);
			bar.m_lblWin = Scene.Label("WinLabel", t);
			bar.m_btnSpin = Button(t, "SpinBtn");
			bar.m_btnStop = Button(t, "StopBtn");
			bar.m_btnStart = Button(t, "StartBtn");
			bar.m_btnTake = Button(t, "TakeBtn");
			bar.m_btnPlus = Button(t, "PlusBtn");
			bar.m_btnMinus = Button(t, "MinusBtn");
			bar.m_btnAuto = Button(t, "AutoBtn");
			bar.m_btnAutoSpin = Button(t, "AutoSpinBtn");
			return bar;
		}

		/// <summary>"TopViewModel": MessageBox with MessageLabel and ConfirmBtn.</summary>
		public static TopViewModel MessageBox()
		{
			var go = new GameObject("TopViewModel");
			var top = go.AddComponent<TopViewModel>();
			top.m_goMessageBox = Scene.Go("MessageBox", go);
			top.m_lblMessage = Scene.Label("MessageLabel", top.m_goMessageBox.transform);
			top.m_btnConfirm = Button(top.m_goMessageBox.transform, "ConfirmBtn");
			return top;
		}

		/// <summary>"SoundManager" with its music and sound sources.</summary>
		public static igamingslib.SoundManager Sound()
		{
			return new GameObject("SoundManager").AddComponent<igamingslib.SoundManager>();
		}

		static UIButton Button(Transform parent, string name)
		{
			var btn = Scene.Add<UISprite>(name, parent).gameObject.AddComponent<UIButton>();
			btn.normalSprite = name;
			btn.disabledSprite = name + "_off";
			return btn;
		}
	}
}
