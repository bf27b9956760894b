/*
 * Plays the highlight on one photo's odds label. The label's font flips between two bitmap fonts
 * and its frame blinks, while a shine sprite steps through numbered frames over it.
 * setPhotoOddsInit must run first to fill the labels. photoOddsFontAni then picks a photo and
 * starts two repeating invokes, changeFont and photoShine, which share m_iNowSymbolNum. The font
 * blink ends by calling the callback passed in, while the shine stops itself without calling
 * anything.
 */
using System.Collections.Generic;
using UnityEngine;

public class Africa_BonusPhotoOddsHnd : MonoBehaviour
{
	//==Variable==
	public UIFont m_fontPhotoOddsB;
	public UIFont m_fontPhotoOddsO;
	public List<UILabel> m_lPhotoOdds;
	public List<GameObject> m_vecGoPhotoFrame;
	public List<UISprite> m_vecPhotoShine;

	private string m_szPhotoShineName = "photo_shine_";
	public int m_iShineIndex = 0;
	public int m_iShineCount = 0;
	private int m_iFontChangeCount = 0;
	private int m_iNowSymbolNum = 0;

	public Africa_BonusSoundMgr m_SndMgr;
	public dgCallback m_cbOddsAniOk;
	public delegate void dgCallback ();

	void Awake()
	{
		m_iFontChangeCount = 0;
		m_iNowSymbolNum = 0;
		m_iShineIndex = 0;
		m_iShineCount = 0;

		if( m_lPhotoOdds == null ){
			Debug.LogWarning("請把 m_lPhotoOdds 加入");
		}
		if( m_vecGoPhotoFrame == null ){
			Debug.LogWarning("請把 m_vecGoPhotoFrame 加入");
		}
		if( m_vecPhotoShine == null ){
			Debug.LogWarning("請把 m_vecPhotoShine 加入");
		}
	}

	/// <summary>
	/// Entry i of each of the three lists matches vecOdds[i], so every list needs at least
	/// vecOdds.Count entries. Each label gets text such as "x  5" in the base font, with its frame
	/// and shine hidden.
	/// </summary>
	public void setPhotoOddsInit( List<int> vecOdds )
	{
		for(int i = 0; i < vecOdds.Count; i++){
			m_lPhotoOdds[i].bitmapFont = m_fontPhotoOddsB;
			m_lPhotoOdds[i].text = "x  " + vecOdds[i];
			m_vecGoPhotoFrame[i].SetActive(false);
			m_vecPhotoShine[i].gameObject.SetActive(false);
		}
	}

	public void photoOddsFontAni( int symbolNum ,dgCallback OddsAniOK )
	{
		// A call while an animation runs puts the previous picture back and restarts the counts.
		m_lPhotoOdds[m_iNowSymbolNum].bitmapFont = m_fontPhotoOddsB;
		m_vecGoPhotoFrame[m_iNowSymbolNum].SetActive(false);
		m_vecPhotoShine[m_iNowSymbolNum].gameObject.SetActive(false);
		m_iFontChangeCount = 0;
		m_iShineIndex = 0;
		m_iShineCount = 0;
		m_iNowSymbolNum = symbolNum;
		m_cbOddsAniOk = OddsAniOK;
		CancelInvoke ("changeFont");
		CancelInvoke ("photoShine");
		// The font flips at 0.1, 0.6, 1.1 and 1.6 seconds. The shine advances every 0.06 seconds,
		// so its 20 frames last about 1.2 seconds.
		InvokeRepeating("changeFont", 0.1f, 0.5f);
		InvokeRepeating("photoShine", 0.1f, 0.06f);
	}

	private void photoShine()
	{
		// Only the first tick finds the shine hidden, so the sound plays once per animation start,
		// together with showing sprite photo_shine_0.
		if( !m_vecPhotoShine[m_iNowSymbolNum].gameObject.activeSelf ){
			m_SndMgr.PlayChkLoop(Africa_BonusSoundMgr.PHOTO_SHINE, false, 0.8f);
			m_vecPhotoShine[m_iNowSymbolNum].spriteName = m_szPhotoShineName + (m_iShineIndex);
			m_vecPhotoShine[m_iNowSymbolNum].gameObject.SetActive(true);
			m_iShineIndex++;
		}
		else {
			m_vecPhotoShine[m_iNowSymbolNum].spriteName = m_szPhotoShineName + (m_iShineIndex);
			m_iShineIndex++;
		}
		// Ten sprite frames, suffixes 0 to 9, make one sweep; after two sweeps the shine is hidden
		// and its invoke is cancelled.
		if( m_iShineIndex >= 10 )
		{
			m_iShineIndex = 0;
			m_iShineCount++;
		}

		if( m_iShineCount >= 2 ) {
			CancelInvoke("photoShine");
			m_vecPhotoShine[m_iNowSymbolNum].gameObject.SetActive(false);
			m_iShineIndex = 0;
			m_iShineCount = 0;
		}
	}

	private void changeFont()
	{
		m_lPhotoOdds[m_iNowSymbolNum].bitmapFont = m_lPhotoOdds[m_iNowSymbolNum].bitmapFont == m_fontPhotoOddsB ? m_fontPhotoOddsO : m_fontPhotoOddsB;
		m_vecGoPhotoFrame[m_iNowSymbolNum].SetActive((m_vecGoPhotoFrame[m_iNowSymbolNum].activeSelf==true) ? false : true);
		m_iFontChangeCount++;
		if( m_iFontChangeCount >= 4 ){
			m_iFontChangeCount = 0;
			m_lPhotoOdds[m_iNowSymbolNum].bitmapFont = m_fontPhotoOddsB;
			// Cancelled before the callback, which may start the next animation.
			CancelInvoke("changeFont");
			OddsOK();
		}
	}
	private void OddsOK()
	{
		m_vecGoPhotoFrame[m_iNowSymbolNum].SetActive(false);
		m_cbOddsAniOk();
	}
}
