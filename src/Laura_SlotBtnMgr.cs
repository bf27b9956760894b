/*
 * Converts a state code into six button flags and pushes all of them to the scene's IG_SlotBar. A
 * single shared instance is created statically. The bar is looked up on the first call and cached,
 * so calls made before a bar exists do nothing.
 */
using UnityEngine;

public class Laura_SlotBtnMgr 
{
	/// <summary>
	/// State codes for setSlotBtnStu. Any other value skips the switch and applies the defaults
	/// below, which match DISABLE except that the auto-spin button stays hidden.
	/// </summary>
	public const int DISABLE = 10000;
	public const int WAIT_TO_SPIN = 10011;
	public const int WAIT_TO_STOP = 10012;
	public const int WAIT_TO_START = 10031;

	IG_SlotBar m_SlotBar;
	
	private static Laura_SlotBtnMgr m_Instance = new Laura_SlotBtnMgr();
	public static Laura_SlotBtnMgr Instance
	{
		get {return m_Instance;}
	}
	
	public void setSlotBtnStu (int state, bool isAutoSpin = false)
	{
		if (m_SlotBar == null)
		{
			// The lookup runs again on every call until a bar is found.
			m_SlotBar = (IG_SlotBar) Object.FindObjectOfType(typeof(IG_SlotBar));
		}

		if (m_SlotBar == null)
		{
			return;
		}

		bool isPositiveNegativeBtnsDisable = true;
		bool isSpinBtnDisable = true;
		bool isSpinBtnActive = true;
		bool isStartBtnDisable = true;
		bool isStartBtnActive = false;
		bool isAutoSpinBtnActive = false;
		
		switch (state)
		{
		case DISABLE:

			isPositiveNegativeBtnsDisable	= true;
			isSpinBtnDisable				= true;
			isSpinBtnActive					= true;
			isStartBtnDisable				= true;
			isStartBtnActive				= false;
			isAutoSpinBtnActive				= isAutoSpin;

			break;

		case WAIT_TO_SPIN:

			// While waiting to spin, the bet up/down buttons are disabled only when auto-spin is
			// on.
			isPositiveNegativeBtnsDisable	= isAutoSpin;
			isSpinBtnDisable				= false;
			isSpinBtnActive					= true;
			isStartBtnDisable				= true;
			isStartBtnActive				= false;
			isAutoSpinBtnActive				= isAutoSpin;

			break;

		case WAIT_TO_STOP:

			isPositiveNegativeBtnsDisable	= true;
			isSpinBtnDisable				= false;
			isSpinBtnActive					= true;
			isStartBtnDisable				= true;
			isStartBtnActive				= false;
			isAutoSpinBtnActive				= isAutoSpin;

			break;

		// Start mode hides the spin button and shows the start button; the auto-spin button is
		// hidden whatever isAutoSpin says.
		case WAIT_TO_START:

			isPositiveNegativeBtnsDisable	= true;
			isSpinBtnDisable				= true;
			isSpinBtnActive					= false;
			isStartBtnDisable				= false;
			isStartBtnActive				= true;
			isAutoSpinBtnActive				= false;

			break;
		}
		
		// All six setters run on every call, so each call fully replaces the previous button
		// state.
		m_SlotBar.SetPositiveNegativeBtnsDisable(isPositiveNegativeBtnsDisable);
		m_SlotBar.SetSpinBtnDisable(isSpinBtnDisable);
		m_SlotBar.SetSpinBtnActive(isSpinBtnActive);
		m_SlotBar.SetStartBtnDisable(isStartBtnDisable);
		m_SlotBar.SetStartBtnActive(isStartBtnActive);
		m_SlotBar.SetAutoSpinBtnActive(isAutoSpinBtnActive);
	}
}
