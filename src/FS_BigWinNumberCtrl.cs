using UnityEngine;

/// <summary>
/// Shows the big-win mark and amount with scale tweens, then calls the callback 0.8 s after the
/// last show, unless it was hidden first.
/// </summary>
public class FS_BigWinNumberCtrl : MonoBehaviour {

	public GameObject m_WinMark = null;
	public GameObject m_BigNumber = null;

	public UILabel m_LableValue = null;

    public TweenScale m_WinMark_Scale_Script = null;
    public TweenScale m_BigNumber_Scale_Script = null;

	public delegate void cbFunc();
    public cbFunc m_FinishCb = null;



	// Use this for initialization
	void Awake ()
	{
        m_FinishCb = null;
	}

	// Use this for initialization
	void Start ()
	{
        setBigNumActive(false, 0, null);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}


    /////////////////////
    //bigwin & num
    /////////////////////
    public void setBigNumActive(bool bFlag, int nWinValue = 0, cbFunc cbFunction = null)
    {
		// Negative amounts are ignored only when showing; hiding always goes through.
		if( (bFlag == true) && (nWinValue < 0) )
		{
			return;
		}

        m_WinMark.SetActive(bFlag);
        m_BigNumber.SetActive(bFlag);
        // A pending callback belongs to the last show: hiding or showing again cancels it.
        CancelInvoke("inv_callback");


        if (bFlag == true)
        {
			m_LableValue.text = nWinValue.ToString();

            m_WinMark_Scale_Script.ResetToBeginning();
            m_WinMark_Scale_Script.PlayForward();

            m_BigNumber_Scale_Script.ResetToBeginning();
            m_BigNumber_Scale_Script.PlayForward();

            m_FinishCb = cbFunction;
            Invoke("inv_callback", 0.8f);
        }
    }

    public void refreshBigNum(int nWinValue)
    {
        if (m_BigNumber.active == true)
        {
            m_LableValue.text = nWinValue.ToString();
        }
    }


    private void inv_callback()
    {
        if (m_FinishCb != null)
        {
            m_FinishCb();
            m_FinishCb = null;
        }
    }
    /////////////////////
}
