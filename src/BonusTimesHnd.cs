/*
 * Counts down the remaining bonus plays with a row of icons. Africa_BonusTimesAllHnd shows the
 * first times icons, and on each decrease it makes one icon play its exit. That icon runs a
 * sequence of NGUI tweens, stepped from FixedUpdate and from the tweens' finish callback. Then,
 * 0.3 seconds after the last tween, it calls the caller's action, hides itself and resets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Africa_BonusTimesAllHnd : MonoBehaviour
{
	//==Variable==
	public List<Africa_BonusTimesHnd> m_vecTimesHnd;

	//==Function==
	public void setInitShow( int times )
	{
		for(int i = 0; i < m_vecTimesHnd.Count; i++ ){
			// Icons with an index below times are shown, so times 3 shows icons 0 to 2; every icon
			// is reset, even a hidden one.
			m_vecTimesHnd[i].gameObject.SetActive(i<times);
			m_vecTimesHnd[i].init();
		}
	}

	public void setTimesDecrease( int times, System.Action onTimesOk )
	{
		// times is used directly as the icon index and must be within m_vecTimesHnd. A hidden icon
		// is turned on first so its FixedUpdate and tweens can run.
		Africa_BonusTimesHnd timesHnd = m_vecTimesHnd[times];
		if( !timesHnd.gameObject.activeInHierarchy ) {
			timesHnd.gameObject.SetActive(true);
		}
		timesHnd.disappear( onTimesOk );
	}
}

public class Africa_BonusTimesHnd : MonoBehaviour
{
	//==Variable==
	private GameObject m_goSelf;
	private int m_iIndex = 0;
	public bool m_bShowOutAni = false;

	//==Function==
	void Awake()
	{
		m_goSelf = gameObject;
		m_iIndex = 0;
		m_bShowOutAni = false;
	}

	// Use this for initialization
	void Start()
	{
	}

	void FixedUpdate()
	{
		if( m_bShowOutAni ){
			disappearAni();
		}
	}

	void disappearAni()
	{
		// An even index starts a tween and makes the index odd, and _disappearCB makes it even
		// again. Steps 0 to 6 pulse the scale from 1 to 1.1 and back twice, at 0.1 seconds each.
		// Step 8 grows the icon to 1.3 while fading it to clear in 0.2 seconds.
		switch(m_iIndex){
		case 0:
			m_goSelf.GetComponent<TweenScale>().from = new Vector3(1f, 1f, 1f);
			m_goSelf.GetComponent<TweenScale>().to = new Vector3(1.1f, 1.1f, 1.1f);
			m_goSelf.GetComponent<TweenScale>().duration = 0.1f;
			m_goSelf.GetComponent<TweenScale>().eventReceiver = this.gameObject;
			m_goSelf.GetComponent<TweenScale>().callWhenFinished = "_disappearCB";
			m_goSelf.GetComponent<TweenScale>().ResetToBeginning();
			m_iIndex++;
			m_goSelf.GetComponent<TweenScale>().enabled = true;
			break;
		case 2:
			m_goSelf.GetComponent<TweenScale>().from = new Vector3(1.1f, 1.1f, 1.1f);
			m_goSelf.GetComponent<TweenScale>().to = new Vector3(1f, 1f, 1f);
			m_goSelf.GetComponent<TweenScale>().duration = 0.1f;
			m_goSelf.GetComponent<TweenScale>().ResetToBeginning();
			m_iIndex++;
			m_goSelf.GetComponent<TweenScale>().enabled = true;
			break;
		case 4:
			m_goSelf.GetComponent<TweenScale>().from = new Vector3(1f, 1f, 1f);
			m_goSelf.GetComponent<TweenScale>().to = new Vector3(1.1f, 1.1f, 1.1f);
			m_goSelf.GetComponent<TweenScale>().duration = 0.1f;
			m_goSelf.GetComponent<TweenScale>().ResetToBeginning();
			m_iIndex++;
			m_goSelf.GetComponent<TweenScale>().enabled = true;
			break;
		case 6:
			m_goSelf.GetComponent<TweenScale>().from = new Vector3(1.1f, 1.1f, 1.1f);
			m_goSelf.GetComponent<TweenScale>().to = new Vector3(1f, 1f, 1f);
			m_goSelf.GetComponent<TweenScale>().duration = 0.1f;
			m_goSelf.GetComponent<TweenScale>().ResetToBeginning();
			m_iIndex++;
			m_goSelf.GetComponent<TweenScale>().enabled = true;
			break;
		case 8:
			m_goSelf.GetComponent<TweenScale>().from = new Vector3(1f, 1f, 1f);
			m_goSelf.GetComponent<TweenScale>().to = new Vector3(1.3f, 1.3f, 1.3f);
			m_goSelf.GetComponent<TweenScale>().duration = 0.2f;

			m_goSelf.GetComponent<TweenAlpha>().from = 1f;
			m_goSelf.GetComponent<TweenAlpha>().to = 0f;
			m_goSelf.GetComponent<TweenAlpha>().duration = 0.2f;
			m_goSelf.GetComponent<TweenAlpha>().ResetToBeginning();

			m_goSelf.GetComponent<TweenScale>().ResetToBeginning();
			m_iIndex++;
			m_goSelf.GetComponent<TweenScale>().enabled = true;
			m_goSelf.GetComponent<TweenAlpha>().enabled = true;
			break;
		}
	}

	void _disappearCB()
	{
		m_iIndex++;
		// Five tweens bring the index to 10, which no case matches, so the stepping stops and only
		// the wait remains, ending about 0.9 seconds after the exit began.
		if( m_iIndex >= 10 ){
			Debug.Log("shootOut");
			StartCoroutine( timesEndWait() );
		}
	}
	public System.Action action;
	public void disappear( System.Action onTimesOk )
	{
		action = onTimesOk;
		m_bShowOutAni = true;
	}

	public void init()
	{
		m_bShowOutAni = false;
		m_iIndex = 0;
		m_goSelf.transform.localScale = new Vector3(1f, 1f, 1f);
		// Full alpha undoes the fade of step 8, so the icon can be shown again.
		m_goSelf.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
	}

	IEnumerator timesEndWait(){
		yield return new WaitForSeconds(0.3f);
		Debug.Log("shootOut  2");
		action();
		m_goSelf.SetActive(false);
		init();
		StopCoroutine( timesEndWait() );
	}
}
