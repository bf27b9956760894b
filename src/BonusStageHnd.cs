/*
 * Drives the bonus stage track, where a fixed ring of stage slots shows a window of consecutive
 * levels, each with its odds and car. Africa_BonusStageAllHnd maps a zero-based game level onto
 * slot level % slot count. Through goStage it either moves the current marker one slot or refills
 * the whole window. Each Africa_BonusStageHnd shows one of three looks: before, current or after.
 * Only the current slot, whose car sprite is STAGE_CAR_1, runs a repeating car-bounce tween from
 * FixedUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

public class Africa_BonusStageAllHnd : MonoBehaviour
{
	public List<Africa_BonusStageHnd> m_vecStageHnd;

	private bool m_bInitValue;

	public void init(){
		for( int i=0; i < m_vecStageHnd.Count; i++ ){
			m_vecStageHnd[i].init();
		}
		m_bInitValue = false;
	}

	/// <summary>
	/// The first call after init fills the window. After that, a level divisible by the slot count
	/// begins a new window: for example, 5 slots and level 10 refill the slots with stages 11 to
	/// 15. Otherwise, level 7 marks slot 1 as passed and slot 2 as current.
	/// </summary>
	public void goStage( int gameLevel ,List<int> levelOdds ){
		if( !m_bInitValue ){
			setInitValue( gameLevel ,levelOdds );
			return;
		}
		int vecStageCount = m_vecStageHnd.Count;
		if(gameLevel % vecStageCount == 0){
			setInitValue( gameLevel ,levelOdds );
			return;
		}else{
			m_vecStageHnd[(gameLevel - 1) % vecStageCount].setBefStage();
			m_vecStageHnd[gameLevel % vecStageCount].setIsNowStage();
		}
	}

	public void setInitValue( int gameLevel ,List<int> levelOdds ){
		m_bInitValue = true;
		int vecStageCount = m_vecStageHnd.Count;
		// Start of the window holding gameLevel, e.g. 5 slots, level 7: firstLevel = 5, so stages 6
		// to 10 are shown.
		int firstLevel = gameLevel/vecStageCount*vecStageCount;
		for(int i=firstLevel; i<vecStageCount+firstLevel; i++){
			// levelOdds needs at least firstLevel + slot count entries; i+1 is the displayed stage
			// number.
			m_vecStageHnd[i%vecStageCount].setInitValue( i+1, levelOdds[i] );
			if( i < gameLevel ){
				m_vecStageHnd[i%vecStageCount].setBefStage();
			}else if(i == gameLevel){
				m_vecStageHnd[i%vecStageCount].setIsNowStage();
			}else if(i > gameLevel){
				m_vecStageHnd[i%vecStageCount].setAftStage();
			}
		}
	}
}

public class Africa_BonusStageHnd : MonoBehaviour
{
	//==Variable==
	public UISprite m_sptCar,m_sptStage;
	public UILabel m_txtOdds;
	public GameObject m_goCarHeadLight;
	public GameObject m_goStageOnFrame;
	public int carShake_index = 0;
	public int carState = 0;
	Vector3 m_vecCarOriPosition;
	public int HeadLightShow01;
	public int HeadLightShow02;
	public int HeadLightHide01;
	public int HeadLightHide02;
	public UIFont m_fontStageOddsY,m_fontStageOddsO;

	private int m_iStageNum,m_iOdds;
	public bool m_bIsNowStage = false;
	string m_szStgTitleName = "Stage_N_LV";
	string m_szStgTitleNowName = "Stage_O_LV";

	//==Function==
	// Use this for initialization
	void Awake()
	{
		m_vecCarOriPosition = m_sptCar.transform.localPosition;
		carShake_index = 0;
		carState = 0;
	}
	
	/// <summary>
	/// setBefStage also uses STAGE_CAR_1 but clears m_bIsNowStage, so only the current stage's car
	/// moves.
	/// </summary>
	void FixedUpdate()
	{
		if( m_bIsNowStage == true && m_sptCar.spriteName == "STAGE_CAR_1" ){
			carMove();
		}
	}

	void carMove()
	{
		// An even index starts a tween and makes the index odd, so FixedUpdate does nothing while
		// the tween plays. _carMoveCB, the TweenPosition finish callback set in case 0, then moves
		// the index to the next even step.
		switch(carShake_index){
		case 0:
			m_sptCar.GetComponent<TweenPosition>().from = m_vecCarOriPosition;
			m_sptCar.GetComponent<TweenPosition>().to = new Vector3(m_vecCarOriPosition.x, m_vecCarOriPosition.y + 1f, m_vecCarOriPosition.z);
			// Duration, receiver and callback are set only here and reused by the other cases,
			// which index 0 always precedes.
			m_sptCar.GetComponent<TweenPosition>().duration = 0.05f;
			m_sptCar.GetComponent<TweenPosition>().eventReceiver = this.gameObject;
			m_sptCar.GetComponent<TweenPosition>().callWhenFinished = "_carMoveCB";
			m_sptCar.GetComponent<TweenPosition>().ResetToBeginning();
			carShake_index++;
			m_sptCar.GetComponent<TweenPosition> ().enabled  = true;
			break;
		case 2:
			m_sptCar.GetComponent<TweenPosition>().from = new Vector3(m_vecCarOriPosition.x, m_vecCarOriPosition.y + 1f, m_vecCarOriPosition.z);
			m_sptCar.GetComponent<TweenPosition>().to = m_vecCarOriPosition;
			m_sptCar.GetComponent<TweenPosition>().ResetToBeginning();
			carShake_index++;
			m_sptCar.GetComponent<TweenPosition> ().enabled  = true;
			break;
		case 4:
			m_sptCar.GetComponent<TweenPosition>().from = m_vecCarOriPosition;
			m_sptCar.GetComponent<TweenPosition>().to = new Vector3(m_vecCarOriPosition.x, m_vecCarOriPosition.y + 2f, m_vecCarOriPosition.z);
			m_sptCar.GetComponent<TweenPosition>().ResetToBeginning();
			m_goCarHeadLight.SetActive(false);
			carShake_index++;
			m_sptCar.GetComponent<TweenPosition> ().enabled  = true;
			break;
		case 6:
			m_sptCar.GetComponent<TweenPosition>().from = new Vector3(m_vecCarOriPosition.x, m_vecCarOriPosition.y + 2f, m_vecCarOriPosition.z);
			m_sptCar.GetComponent<TweenPosition>().to = m_vecCarOriPosition;
			m_sptCar.GetComponent<TweenPosition>().ResetToBeginning();
			m_goCarHeadLight.SetActive(true);
			carShake_index++;
			m_sptCar.GetComponent<TweenPosition> ().enabled  = true;
			break;
		}
	}

	void _carMoveCB()
	{
		// carState counts finished tweens. Below 10, the steps alternate 0 and 2, a 1-unit rise
		// and fall. From 10 to 13, they alternate 4 and 6, a 2-unit rise with the headlight off
		// and a fall with it back on. At 14, both values reset and the cycle repeats.
		if( carState < 10 ){
			carShake_index = ( carShake_index == 1 ) ? 2 : 0;
			carState++;
		}else if( carState < 14 ){
			carShake_index = ( carShake_index == 5 ) ? 6 : 4;
			carState++;
		}else if(carState >= 14){
			carShake_index = 0;
			carState = 0;
		}
	}


	public void init()
	{
		m_bIsNowStage = false;
		carShake_index = 0;
		carState = 0;
		// Resets the shake cycle and puts the car back at the position Awake recorded.
		m_sptCar.transform.localPosition = m_vecCarOriPosition;
	}


	public void setInitValue(int stageNum, int odds)
	{
		m_iStageNum = stageNum;
		m_iOdds = odds;
		m_txtOdds.text = "x" + odds.ToString();
	}

	public void setIsNowStage()
	{
		m_sptStage.spriteName = m_szStgTitleNowName + m_iStageNum.ToString();
		m_txtOdds.bitmapFont = m_fontStageOddsY;
		m_bIsNowStage = true;
		m_sptCar.spriteName = "STAGE_CAR_1";
		m_txtOdds.color = new Color(1f, 1f, 1f, 1f);
		m_goCarHeadLight.SetActive(true);
		m_goStageOnFrame.SetActive(true);
	}
	public void setBefStage()
	{
		m_sptStage.spriteName = m_szStgTitleName + m_iStageNum.ToString();
		m_txtOdds.bitmapFont = m_fontStageOddsY;
		m_txtOdds.color = new Color(1f, 1f, 1f, 1f);
		m_sptCar.spriteName = "STAGE_CAR_1";
		m_goCarHeadLight.SetActive(false);
		m_goStageOnFrame.SetActive(false);
		m_bIsNowStage = false;
	}

	public void setAftStage()
	{
		m_sptStage.spriteName = m_szStgTitleName + m_iStageNum.ToString();
		m_txtOdds.bitmapFont = m_fontStageOddsO;
		m_txtOdds.color = new Color( 0.5f, 0.5f, 0.5f, 1 );
		// STAGE_CAR_2 keeps FixedUpdate from bouncing this car, and the odds turn grey in the
		// other font.
		m_sptCar.spriteName = "STAGE_CAR_2";
		m_goCarHeadLight.SetActive(false);
		m_goStageOnFrame.SetActive(false);
	}
}
