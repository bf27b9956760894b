/// <summary>
/// Maps the main game's three states onto the slot bar's buttons.
/// </summary>
public class Africa_SlotBtnMgr
{
	private static Africa_SlotBtnMgr m_Instance = new Africa_SlotBtnMgr();
	public static Africa_SlotBtnMgr Instance
	{
		get { return m_Instance; }
	}

	public void setSlotBtnStu(int state, bool isAutoSpin)
	{
		IG_SlotBar slotBar = Africa_GlobalResource.Instance.SlotBar;

		switch (state)
		{
		case ConstInGame.SlotBtn_ShowState_Click:
			// During auto spin the bet buttons stay locked.
			slotBar.SetPositiveNegativeBtnsDisable(isAutoSpin);
			slotBar.SetSpinBtnDisable(false);
			break;
		case ConstInGame.SlotBtn_ShowState_Auto:
			slotBar.SetPositiveNegativeBtnsDisable(true);
			slotBar.SetSpinBtnDisable(true);
			break;
		case ConstInGame.SlotBtn_ShowState_Stop:
			slotBar.SetPositiveNegativeBtnsDisable(true);
			slotBar.SetSpinBtnDisable(false);
			break;
		}
		// The auto-spin button shows while auto spin is on, to turn it off.
		slotBar.SetAutoSpinBtnActive(isAutoSpin);
	}
}
