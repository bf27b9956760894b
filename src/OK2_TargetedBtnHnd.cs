using UnityEngine;

/// <summary>
/// One button of the target list, named after its fish (the grid orders its buttons by name); a click hands the
/// button to m_cbOnBtnClick.
/// </summary>
public class OK2_TargetedBtnHnd : MonoBehaviour
{
	public delegate void cbFunc(OK2_TargetedBtnHnd btnHnd);

	public UIButton m_btn;
	public UILabel m_txtOdds;
	[HideInInspector]
	public int m_iBtnID;
	public cbFunc m_cbOnBtnClick;

	private string m_szSuffix;
	public string m_szNameSuffix
	{
		get { return m_szSuffix; }
		set
		{
			m_szSuffix = value;
			name = "FishBtn_" + value;
		}
	}

	void OnClick()
	{
		if (m_cbOnBtnClick != null)
		{
			m_cbOnBtnClick(this);
		}
	}
}
