/*
 * Plays the reveal sequence for one bonus map tile. A tap shakes and fades the tree cover. It then
 * either grows a symbol sprite or runs the car sequence, and may flash an odds label and fly a
 * shine sprite to a photo or stage slot. Each phase is a step machine that FixedUpdate polls
 * through its flag: at an even index the step method starts a TweenScale and moves to the odd
 * index, and the tween's finish callback, named by string, moves to the next even index or ends
 * the phase and raises the next flag. Init must run before ClickedMap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;//list

public class Africa_BonusMapHnd : MonoBehaviour {
	public iG_UISpriteAnimation m_aniSymbolShine;
	/// <summary>
	/// Vertical offset applied once in Awake to this object's local position to get the shine's
	/// start point; -21 places the start 21 units lower.
	/// </summary>
	private int m_iShinePosDes = -21;
	public TweenPosition m_tpShineMove;
	/// <summary>
	/// Shine start point, fixed in Awake; every shine flight begins here.
	/// </summary>
	private Vector3 m_v3LocalPosOri;
	/// <summary>
	/// Shine targets for the car route, indexed by the current bonus level modulo 5.
	/// </summary>
	public List<Vector3> m_vecStagePos;
	/// <summary>
	/// Shine targets for symbols 0 to 4, indexed by the bonus symbol itself.
	/// </summary>
	public List<Vector3> m_vecPhotoPos;
	
	public Africa_BonusSoundMgr m_SndMgr;
	
	public GameObject m_goMapTreeRock;
	public GameObject m_goAnimalSymbol;
	public GameObject m_goOddsLabel;
	public GameObject m_goCarSymbol;
	public GameObject m_goCarNextStage;
	public GameObject m_goCarLight;
	public GameObject m_goCarOddsLabel;
	/// <summary>
	/// Headlight toggles done so far; blinking stops at 21, and only Init sets it back to 0.
	/// </summary>
	private int m_iCarLightTimes = 0;
	/// <summary>
	/// Step index of the tap shake; even values start a tween in onShowMapAniTween, and odd values
	/// wait for _treeAniCB.
	/// </summary>
	private int m_iTreeAniIndex = 0;
	/// <summary>
	/// Number of shake callbacks so far; at 9 it switches to the fade step, and at 10 it ends the
	/// shake.
	/// </summary>
	private int m_treeAniCount = 0;
	private int m_iSymbolAniIndex = 0;
	private int m_iOddsAniIndex = 0;
	private int m_iCarAniIndex = 0;
	/// <summary>
	/// Step index of the idle wobble; even values start a tween in randomTreeAni, and odd values
	/// wait for _treeRandomAniCB.
	/// </summary>
	public int m_iTreeRandomIndex = 0;
	private int m_iTreeRandomCount = 0;
	
	/// <summary>
	/// Symbol chosen by ClickedMap: 0 to 4 take the symbol and odds route, 5 the car route, and 6
	/// the symbol route that ends without odds.
	/// </summary>
	private int m_iBonusSymbol = 0;
	
	/// <summary>
	/// Phase flags polled by FixedUpdate; each is cleared when its phase ends, and the end of the
	/// shake raises the flag of the phase that follows.
	/// </summary>
	public bool m_bMapAniShow = false;
	public bool m_bSymbolAniShow = false;
	public bool m_bSymbolOddsShow = false;
	public bool m_bCarAniShow = false;
	public bool m_bRandomTreeAniShow = false;
	/// <summary>
	/// Set by symbolEndChange after its delay on every route, and cleared only by Init.
	/// </summary>
	public bool m_bthisMapIsOver = false;
	public delegate void dgCallback ();

	/// <summary>
	/// Stored by ClickedMap and called at most once per pass: while the odds label is flat for
	/// symbols 0 to 4, or after the end delay for the car and for symbol 6.
	/// </summary>
	public dgCallback m_cbSymbolAniOk = null;
	
	/// <summary>
	/// Prefix of the symbol sprite name; onShowSymbolAniTween appends the symbol and "_0", so
	/// symbol 3 gives SelectSymbol_3_0.
	/// </summary>
	private string m_szAnimalSymbol = "SelectSymbol_";
	
	void Awake()
	{
		if(m_goMapTreeRock == null)Debug.LogWarning("No Tree");
		if(m_goAnimalSymbol == null)Debug.LogWarning("No AnimalSymbol");
		if(m_goOddsLabel == null)Debug.LogWarning("No AnimalOdds");
		if(m_goCarSymbol == null)Debug.LogWarning("No Car");
		if(m_goCarLight == null)Debug.LogWarning("No CarLight");
		if(m_goCarOddsLabel == null)Debug.LogWarning("No CarOdds");
		
		// When a shine flight finishes, shinePosOk deactivates the tween's object.
		m_tpShineMove.onFinished.Add(new EventDelegate(shinePosOk));
		
		m_aniSymbolShine.loop = true;
		
		m_goMapTreeRock.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
		
		// Captured once, so moving this object after Awake does not move the shine's start; a
		// local position of (10, 50, 0) gives (10, 29, 0).
		m_v3LocalPosOri = new Vector3(transform.localPosition.x, transform.localPosition.y + m_iShinePosDes, transform.localPosition.z);

		// Appended, not assigned: lookups by index 0 to 4 read these points only when the
		// serialized list starts empty.
		m_vecStagePos.Add(new Vector3(-387f, 195f,0f));
		m_vecStagePos.Add(new Vector3(-296f, 195f,0f));
		m_vecStagePos.Add(new Vector3(-205f, 195f,0f));
		m_vecStagePos.Add(new Vector3(-114f, 195f,0f));
		m_vecStagePos.Add(new Vector3(-23f, 195f,0f));
		
		// Same rule as the stage list: photo slot i belongs to symbol i.
		m_vecPhotoPos.Add(new Vector3(83f, 200f,0f));
		m_vecPhotoPos.Add(new Vector3(160f, 200f,0f));
		m_vecPhotoPos.Add(new Vector3(238f, 200f,0f));
		m_vecPhotoPos.Add(new Vector3(315f, 200f,0f));
		m_vecPhotoPos.Add(new Vector3(393f, 200f,0f));
		
	}
	// Use this for initialization
	void Start () {
		Init();
	}
	/// <summary>
	/// Several flags can be up at once, and each method does work only when its index is even, so
	/// between tween finishes these calls do nothing.
	/// </summary>
	void FixedUpdate(){
		if(m_bRandomTreeAniShow){
			randomTreeAni();
		}
		if(m_bMapAniShow){
			onShowMapAniTween();
		}
		if(m_bSymbolAniShow){
			onShowSymbolAniTween();
		}
		if(m_bSymbolOddsShow){
			onShowOddsAniTween();
		}
		if(m_bCarAniShow){
			onShowCarAniTween();
		}
	} 
	//Init Reset
	public void Init(){
		// Returns the tile to its untouched state. The symbol and car are shrunk to 0.1, and every
		// flag, index and counter is cleared. m_iBonusSymbol and m_cbSymbolAniOk are left as they
		// are.
		m_aniSymbolShine.gameObject.SetActive(false);
		
		m_goMapTreeRock.SetActive(false);
		// Disables the fade used in the last shake step so it does not run again when the tree is
		// next shown.
		m_goMapTreeRock.GetComponent<TweenAlpha>().enabled = false;
		m_goMapTreeRock.transform.localScale = new Vector3(1f, 1f, 1f);
		
		m_goAnimalSymbol.SetActive(false);
		m_goAnimalSymbol.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
		m_goAnimalSymbol.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		
		m_goOddsLabel.SetActive(false);
		
		m_goCarSymbol.SetActive(false);
		// Only the car route at bonus level 9 hides the next-stage marker, so it is shown again
		// here.
		m_goCarNextStage.SetActive(true);
		m_goCarSymbol.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		
		m_goCarLight.SetActive(false);
		
		m_bMapAniShow = false;
		m_bSymbolAniShow = false;
		m_bSymbolOddsShow = false;
		m_bCarAniShow = false;
		m_bRandomTreeAniShow = false;
		
		m_iCarLightTimes = 0;
		
		m_iSymbolAniIndex = 0;
		m_iOddsAniIndex = 0;
		m_iCarAniIndex = 0;
		
		m_iTreeAniIndex = 0;
		m_treeAniCount = 0;
		m_iTreeRandomIndex = 0;
		m_iTreeRandomCount = 0;
		
		m_bthisMapIsOver = false;
	}
	//ClearToInit
	public void ClearToInit(){
		Init();
	}
	
	//ClickedMap 
	public void ClickedMap(int bonusSymbol, dgCallback cbSymbolOk = null){
		// May be null; every place that invokes it checks first.
		m_cbSymbolAniOk = cbSymbolOk;
		
		m_iBonusSymbol = bonusSymbol;

		// The shake starts on the next physics step, when FixedUpdate sees this flag.
		m_bMapAniShow = true;
		
		m_SndMgr.PlayChkLoop(Africa_BonusSoundMgr.SYMBOL_TREE, false, 1f);
	}
	public void onShowMapAniTween(){
		
		// The tree is inactive after Init, and the shake needs it visible.
		if(m_goMapTreeRock.activeSelf == false){
			m_goMapTreeRock.SetActive(true);
		}
		// Only indexes 0, 2 and 4 start a tween; odd indexes mean a tween is still running and
		// match no case.
		switch(m_iTreeAniIndex)
		{
		case 0:
			m_goMapTreeRock.GetComponent<TweenScale>().from = new Vector3(1f, 1f, 1f);
			m_goMapTreeRock.GetComponent<TweenScale>().to = new Vector3(1.2f, 1.2f, 1.2f);
			m_goMapTreeRock.GetComponent<TweenScale>().duration = 0.1f;
			m_goMapTreeRock.GetComponent<TweenScale>().eventReceiver = gameObject;
			// Set only in case 0, and kept by cases 2 and 4, which reuse the same tween component.
			m_goMapTreeRock.GetComponent<TweenScale>().callWhenFinished = "_treeAniCB";
			m_goMapTreeRock.GetComponent<TweenScale>().ResetToBeginning();
			m_iTreeAniIndex += 1;
			m_goMapTreeRock.GetComponent<TweenScale>().enabled = true;
			break;
		// Keeps the 0.1 s duration set in case 0.
		case 2:
			m_goMapTreeRock.GetComponent<TweenScale>().from = new Vector3(1.2f, 1.2f, 1.2f);
			m_goMapTreeRock.GetComponent<TweenScale>().to = new Vector3(1f, 1f, 1f);
			m_goMapTreeRock.GetComponent<TweenScale>().ResetToBeginning();
			m_iTreeAniIndex += 1;
			m_goMapTreeRock.GetComponent<TweenScale>().enabled = true;
			break;
		// Scale and alpha run together for 0.2 s, but only the scale tween reports back, so its
		// finish is the eleventh callback.
		case 4:
			m_goMapTreeRock.GetComponent<TweenScale>().from = new Vector3(1f, 1f, 1f);
			m_goMapTreeRock.GetComponent<TweenScale>().to = new Vector3(1.4f, 1.4f, 1.4f);
			m_goMapTreeRock.GetComponent<TweenScale>().duration = 0.2f;
			m_goMapTreeRock.GetComponent<TweenAlpha>().from = 1f;
			m_goMapTreeRock.GetComponent<TweenAlpha>().to = 0f;
			m_goMapTreeRock.GetComponent<TweenAlpha>().duration = 0.2f;
			m_goMapTreeRock.GetComponent<TweenScale>().ResetToBeginning();
			m_goMapTreeRock.GetComponent<TweenAlpha>().ResetToBeginning();
			m_iTreeAniIndex += 1;
			m_goMapTreeRock.GetComponent<TweenAlpha>().enabled = true;
			m_goMapTreeRock.GetComponent<TweenScale>().enabled = true;
			break;
		}
	}
	public void _treeAniCB(){
		if(m_treeAniCount < 9){
			// Tween-finish callback for the tap shake. Even indices start a tween and odd ones
			// wait for it, so flipping 1 to 2 and 3 back to 0 makes ten half-swings, the tenth
			// callback starts the big fade at index 4 from scale 1, and the eleventh finishes.
			m_iTreeAniIndex = (1 == m_iTreeAniIndex) ? 2 : 0;
			m_treeAniCount += 1;
		}
		else if(m_treeAniCount == 9){
			m_iTreeAniIndex = 4;
			m_treeAniCount += 1;
		}
		else if(m_treeAniCount == 10){
			// Eleventh callback: ends the shake and picks the next phase from the symbol.
			m_bMapAniShow = false;
			m_goMapTreeRock.SetActive(false);
			m_treeAniCount = 0;
			m_iTreeAniIndex = 0;
			m_goMapTreeRock.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f); //reset the color ,cuz the alpha effect
			
			// Symbol 5 takes the car route. Every other symbol grows the symbol sprite, and 6 also
			// plays the camera sound at volume 0.9.
			if(m_iBonusSymbol == 5){
				m_bCarAniShow = true;
				m_SndMgr.PlayChkLoop(Africa_BonusSoundMgr.SYMBOL_CAR, false, 1f);
			}else{
			m_bSymbolAniShow = true;
				if(m_iBonusSymbol == 6){
				   m_SndMgr.PlayChkLoop(Africa_BonusSoundMgr.SYMBOL_CAMERA, false, 0.9f);
				}
			}
		}
	}
	//showSymbol Ani
	void onShowSymbolAniTween(){
		// Reassigned on every physics step while the phase runs, using the symbol from ClickedMap.
		m_goAnimalSymbol.GetComponent<UISprite>().spriteName = m_szAnimalSymbol + m_iBonusSymbol +"_0";
		if(m_goAnimalSymbol.activeSelf == false){
			m_goAnimalSymbol.SetActive(true);
		}
		switch(m_iSymbolAniIndex)
		{
		// Grows from 0 to 1.2 in 0.6 s, and case 2 then settles it to 1 in 0.2 s.
		case 0:
			m_goAnimalSymbol.GetComponent<TweenScale>().from = new Vector3(0f, 0f, 0f);
			m_goAnimalSymbol.GetComponent<TweenScale>().to = new Vector3(1.2f, 1.2f, 1.2f);
			m_goAnimalSymbol.GetComponent<TweenScale>().duration = 0.6f;
			m_goAnimalSymbol.GetComponent<TweenScale>().eventReceiver = gameObject;
			m_goAnimalSymbol.GetComponent<TweenScale>().callWhenFinished = "_SymbolAniCB";
			m_goAnimalSymbol.GetComponent<TweenScale>().ResetToBeginning();
			m_iSymbolAniIndex += 1;
			m_goAnimalSymbol.GetComponent<TweenScale>().enabled = true;
			break;
		case 2:
			m_goAnimalSymbol.GetComponent<TweenScale>().from = new Vector3(1.2f, 1.2f, 1.2f);
			m_goAnimalSymbol.GetComponent<TweenScale>().to = new Vector3(1f, 1f, 1f);
			m_goAnimalSymbol.GetComponent<TweenScale>().duration = 0.2f;
			m_goAnimalSymbol.GetComponent<TweenScale>().ResetToBeginning();
			m_iSymbolAniIndex += 1;
			m_goAnimalSymbol.GetComponent<TweenScale>().enabled = true;
			break;
		}
	}
	void _SymbolAniCB(){
		// Two callbacks end the phase: the first moves 1 to 2, and the second moves 3 to 4, which
		// passes the check.
		m_iSymbolAniIndex += 1;
		if(m_iSymbolAniIndex >= 3){  //ok
			m_iSymbolAniIndex = 0;
			m_bSymbolAniShow = false;
			// Symbol 6 skips the animal sound and the odds, so the caller is notified after 0.2 s.
			// Other symbols play their sound and go on to the odds and the shine.
			if(m_iBonusSymbol == 6){
				StartCoroutine(symbolEndChange(0.2f, 0));//match stage
			}else{
				int soundId = chkSymbol();
				m_SndMgr.PlayChkLoop(soundId, false, 1f);
				StartCoroutine(symbolEndChange(0.2f, 1));//get Symbol or wild
			}
		}
	}
	//show Odds Ani
	public void onShowOddsAniTween(){
		
		// Index 0 shows the label held at 1.2 for 0.2 s, 2 squashes its height to 0 in 0.3 s, and
		// 4 stretches it back in 0.3 s.
		switch(m_iOddsAniIndex)
		{
		case 0:
			// Symbols outside 0 to 4 leave odds at 0. Odds of 20 make the label read "x   20".
			int odds = 0;
			switch(m_iBonusSymbol){
			case 0:
				odds = Africa_GameData.m_gameSetting.m_vecBonusSymbolOdds[0];
				break;
			case 1:
				odds = Africa_GameData.m_gameSetting.m_vecBonusSymbolOdds[1];
				break;
			case 2:
				odds = Africa_GameData.m_gameSetting.m_vecBonusSymbolOdds[2];
				break;
			case 3:
				odds = Africa_GameData.m_gameSetting.m_vecBonusSymbolOdds[3];
				break;
			case 4:
				odds = Africa_GameData.m_gameSetting.m_vecBonusSymbolOdds[4];
				break;
			}
			m_goOddsLabel.GetComponent<UILabel>().text = "x   "+odds;
			
			if(m_goOddsLabel.activeSelf == false){
				m_goOddsLabel.SetActive(true);
			}
			//the box show ,then hide and show;
			m_goOddsLabel.GetComponent<TweenScale>().from = new Vector3(1.2f, 1.2f, 1.2f);
			m_goOddsLabel.GetComponent<TweenScale>().to = new Vector3(1.2f, 1.2f, 1.2f);
			m_goOddsLabel.GetComponent<TweenScale>().duration = 0.2f;
			m_goOddsLabel.GetComponent<TweenScale>().eventReceiver = gameObject;
			m_goOddsLabel.GetComponent<TweenScale>().callWhenFinished = "_OddsAniCB";
			m_goOddsLabel.GetComponent<TweenScale>().ResetToBeginning();
			m_iOddsAniIndex += 1;
			m_goOddsLabel.GetComponent<TweenScale>().enabled = true;
			break;
		case 2:
			m_goOddsLabel.GetComponent<TweenScale>().from = new Vector3(1.2f, 1.2f, 1.2f);
			m_goOddsLabel.GetComponent<TweenScale>().to = new Vector3(1.2f, 0f, 1.2f);
			m_goOddsLabel.GetComponent<TweenScale>().duration = 0.3f;
			m_goOddsLabel.GetComponent<TweenScale>().ResetToBeginning();
			m_iOddsAniIndex += 1;
			m_goOddsLabel.GetComponent<TweenScale>().enabled = true;
			break;
		case 4:
			m_goOddsLabel.GetComponent<TweenScale>().from = new Vector3(1.2f, 0f, 1.2f);
			m_goOddsLabel.GetComponent<TweenScale>().to = new Vector3(1.2f, 1.2f, 1.2f);
			m_goOddsLabel.GetComponent<TweenScale>().duration = 0.3f;
			m_goOddsLabel.GetComponent<TweenScale>().ResetToBeginning();
			m_iOddsAniIndex += 1;
			m_goOddsLabel.GetComponent<TweenScale>().enabled = true;
			break;
		}
	}
	public void _OddsAniCB(){
		// Callbacks move the index from 1 to 2, 3 to 4 and 5 to 6. The caller is told at 4, while
		// the label is flat, and the label hides 0.8 s after 6.
		m_iOddsAniIndex += 1;
		if(m_iOddsAniIndex >= 6){
			StartCoroutine(oddsDisable(0.8f));
		}
		else if(m_iOddsAniIndex == 4){
			// The callback is optional in ClickedMap.
			if(m_cbSymbolAniOk != null){
				m_cbSymbolAniOk();
			}
		}
	}
	
	//car ani
	void onShowCarAniTween(){
		// Steps at even indexes 0 to 24: grow, settle, a hold that launches the shine, then five
		// pulses between 1 and 1.1. Only Init resets this index.
		switch(m_iCarAniIndex){
		case 0:
			// At the last bonus level checked here, 9, the next-stage marker is hidden.
			if(Africa_GameData.m_iCurBonusLevel == 9){
				m_goCarNextStage.SetActive(false);
			}
			// Set directly as well as through the tween's from value, so the car shows at 0.1 on
			// its first visible frame.
			m_goCarSymbol.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			if(m_goCarSymbol.activeSelf == false){
				m_goCarSymbol.SetActive(true);
			}
			m_goCarSymbol.GetComponent<TweenScale>().from = new Vector3(0.1f, 0.1f, 0.1f);
			m_goCarSymbol.GetComponent<TweenScale>().to = new Vector3(1.2f, 1.2f, 1.2f);
			m_goCarSymbol.GetComponent<TweenScale>().duration = 0.6f;
			m_goCarSymbol.GetComponent<TweenScale>().eventReceiver = gameObject;
			m_goCarSymbol.GetComponent<TweenScale>().callWhenFinished = "_CarAniCB";
			m_goCarSymbol.GetComponent<TweenScale>().ResetToBeginning();
			m_iCarAniIndex += 1;
			m_goCarSymbol.GetComponent<TweenScale>().enabled = true;
			break;
		case 2:
			m_goCarSymbol.GetComponent<TweenScale>().from = new Vector3(1.2f, 1.2f, 1.2f);
			m_goCarSymbol.GetComponent<TweenScale>().to = new Vector3(1f, 1f, 1f);
			m_goCarSymbol.GetComponent<TweenScale>().duration = 0.1f;
			m_goCarSymbol.GetComponent<TweenScale>().ResetToBeginning();
			m_iCarAniIndex += 1;
			m_goCarSymbol.GetComponent<TweenScale>().enabled = true;
			break;
		case 4:
			m_aniSymbolShine.ResetToBeginning(false);
			m_aniSymbolShine.enabled = true;
			
			m_tpShineMove.from = m_v3LocalPosOri;
			// Setting value as well as from puts the shine at its start before the first tween
			// update, instead of where the last flight ended.
			m_tpShineMove.value = m_v3LocalPosOri;
			// Level modulo 5 picks the stage slot; level 7 gives index 2, so the shine flies to
			// (-205, 195).
			m_tpShineMove.to = m_vecStagePos[Africa_GameData.m_iCurBonusLevel % 5];
			m_tpShineMove.ResetToBeginning();
			m_tpShineMove.enabled = true;
			m_aniSymbolShine.gameObject.SetActive(true);
			
			// A 1 to 1 tween only waits 0.1 s while the shine starts moving.
			m_goCarSymbol.GetComponent<TweenScale>().from = new Vector3(1f, 1f, 1f);
			m_goCarSymbol.GetComponent<TweenScale>().to = new Vector3(1f, 1f, 1f);
			m_goCarSymbol.GetComponent<TweenScale>().duration = 0.1f;
			m_goCarSymbol.GetComponent<TweenScale>().ResetToBeginning();
			m_iCarAniIndex += 1;
			m_goCarSymbol.GetComponent<TweenScale>().enabled = true;
			break;
		case 6:
			m_goCarSymbol.GetComponent<TweenScale>().from = new Vector3(1f, 1f, 1f);
			m_goCarSymbol.GetComponent<TweenScale>().to = new Vector3(1.1f, 1.1f, 1.1f);
			m_goCarSymbol.GetComponent<TweenScale>().duration = 0.1f;
			m_goCarSymbol.GetComponent<TweenScale>().ResetToBeginning();
			m_iCarAniIndex += 1;
			m_goCarSymbol.GetComponent<TweenScale>().enabled = true;
			break;
		case 8:
			m_goCarSymbol.GetComponent<TweenScale>().from = new Vector3(1.1f, 1.1f, 1.1f);
			m_goCarSymbol.GetComponent<TweenScale>().to = new Vector3(1f, 1f, 1f);
			m_goCarSymbol.GetComponent<TweenScale>().duration = 0.08f;
			m_goCarSymbol.GetComponent<TweenScale>().ResetToBeginning();
			m_iCarAniIndex += 1;
			m_goCarSymbol.GetComponent<TweenScale>().enabled = true;
			break;
		case 10:
			m_goCarSymbol.GetComponent<TweenScale>().from = new Vector3(1f, 1f, 1f);
			m_goCarSymbol.GetComponent<TweenScale>().to = new Vector3(1.1f, 1.1f, 1.1f);
			m_goCarSymbol.GetComponent<TweenScale>().duration = 0.07f;
			m_goCarSymbol.GetComponent<TweenScale>().ResetToBeginning();
			m_iCarAniIndex += 1;
			m_goCarSymbol.GetComponent<TweenScale>().enabled = true;
			break;
		case 12:
			m_goCarSymbol.GetComponent<TweenScale>().from = new Vector3(1.1f, 1.1f, 1.1f);
			m_goCarSymbol.GetComponent<TweenScale>().to = new Vector3(1f, 1f, 1f);
			m_goCarSymbol.GetComponent<TweenScale>().duration = 0.07f;
			m_goCarSymbol.GetComponent<TweenScale>().ResetToBeginning();
			m_iCarAniIndex += 1;
			m_goCarSymbol.GetComponent<TweenScale>().enabled = true;
			break;
		case 14:
			m_goCarSymbol.GetComponent<TweenScale>().from = new Vector3(1f, 1f, 1f);
			m_goCarSymbol.GetComponent<TweenScale>().to = new Vector3(1.1f, 1.1f, 1.1f);
			m_goCarSymbol.GetComponent<TweenScale>().duration = 0.07f;
			m_goCarSymbol.GetComponent<TweenScale>().ResetToBeginning();
			m_iCarAniIndex += 1;
			m_goCarSymbol.GetComponent<TweenScale>().enabled = true;
			break;
		case 16:
			m_goCarSymbol.GetComponent<TweenScale>().from = new Vector3(1.1f, 1.1f, 1.1f);
			m_goCarSymbol.GetComponent<TweenScale>().to = new Vector3(1f, 1f, 1f);
			m_goCarSymbol.GetComponent<TweenScale>().duration = 0.07f;
			m_goCarSymbol.GetComponent<TweenScale>().ResetToBeginning();
			m_iCarAniIndex += 1;
			m_goCarSymbol.GetComponent<TweenScale>().enabled = true;
			break;
		case 18:
			m_goCarSymbol.GetComponent<TweenScale>().from = new Vector3(1f, 1f, 1f);
			m_goCarSymbol.GetComponent<TweenScale>().to = new Vector3(1.1f, 1.1f, 1.1f);
			m_goCarSymbol.GetComponent<TweenScale>().duration = 0.07f;
			m_goCarSymbol.GetComponent<TweenScale>().ResetToBeginning();
			m_iCarAniIndex += 1;
			m_goCarSymbol.GetComponent<TweenScale>().enabled = true;
			break;
		case 20:
			m_goCarSymbol.GetComponent<TweenScale>().from = new Vector3(1.1f, 1.1f, 1.1f);
			m_goCarSymbol.GetComponent<TweenScale>().to = new Vector3(1f, 1f, 1f);
			m_goCarSymbol.GetComponent<TweenScale>().duration = 0.07f;
			m_goCarSymbol.GetComponent<TweenScale>().ResetToBeginning();
			m_iCarAniIndex += 1;
			m_goCarSymbol.GetComponent<TweenScale>().enabled = true;
			break;
		case 22:
			m_goCarSymbol.GetComponent<TweenScale>().from = new Vector3(1f, 1f, 1f);
			m_goCarSymbol.GetComponent<TweenScale>().to = new Vector3(1.1f, 1.1f, 1.1f);
			m_goCarSymbol.GetComponent<TweenScale>().duration = 0.07f;
			m_goCarSymbol.GetComponent<TweenScale>().ResetToBeginning();
			m_iCarAniIndex += 1;
			m_goCarSymbol.GetComponent<TweenScale>().enabled = true;
			break;
		case 24:
			m_goCarSymbol.GetComponent<TweenScale>().from = new Vector3(1.1f, 1.1f, 1.1f);
			m_goCarSymbol.GetComponent<TweenScale>().to = new Vector3(1f, 1f, 1f);
			m_goCarSymbol.GetComponent<TweenScale>().duration = 0.07f;
			m_goCarSymbol.GetComponent<TweenScale>().ResetToBeginning();
			m_iCarAniIndex += 1;
			m_goCarSymbol.GetComponent<TweenScale>().enabled = true;
			break;
		}
	}
	void _CarAniCB(){
		m_iCarAniIndex += 1;
		// Index 10 follows the callback for the case 8 tween, so the headlights start after the
		// first shrink back to 1, toggling every 0.08 s.
		if(m_iCarAniIndex == 10){
			InvokeRepeating("showHeadLight",0f, 0.08f);
		}
		// Index 26 follows the callback for the last step at 24; the caller is notified 0.5 s
		// later, and no odds are shown.
		if(m_iCarAniIndex >= 26){
			m_bCarAniShow = false;
			StartCoroutine(symbolEndChange(0.5f, 0));
		}
	}
	/// <summary>
	/// Each call flips the light. Starting from off after Init, 21 toggles leave it on, 1.6 s after
	/// the first toggle.
	/// </summary>
	private void showHeadLight(){
		if(m_goCarLight.activeSelf == true){
			m_goCarLight.SetActive(false);
		}else{
			m_goCarLight.SetActive(true);
		}
		m_iCarLightTimes++;
		if(m_iCarLightTimes >= 21){
			CancelInvoke("showHeadLight");
		}
	}
	/// <summary>
	/// Maps symbols 0 to 4 to their sound ids; any other value returns 0, which is passed on to
	/// PlayChkLoop.
	/// </summary>
	private int chkSymbol(){
		switch(m_iBonusSymbol){
		case 0:
			return Africa_BonusSoundMgr.SYMBOL_LION;
		case 1:
			return Africa_BonusSoundMgr.SYMBOL_ELEPHANT;
		case 2:
			return Africa_BonusSoundMgr.SYMBOL_RHINOCEROS;
		case 3:
			return Africa_BonusSoundMgr.SYMBOL_ZEBRA;
		case 4:
			return Africa_BonusSoundMgr.SYMBOL_OSTRICH;
		}
		return 0;
	}
	/// <summary>
	/// endType 1 goes on to the odds and shine display. Any other value notifies the caller right away.
	/// m_bthisMapIsOver is set either way after the delay.
	/// </summary>
	IEnumerator symbolEndChange(float delay, int endType){
		yield return new WaitForSeconds(delay);
		m_bthisMapIsOver = true;
		if(endType == 1){
			m_bSymbolOddsShow = true;
			
			m_aniSymbolShine.ResetToBeginning(false);
			m_aniSymbolShine.enabled = true;
			
			m_tpShineMove.from = m_v3LocalPosOri;
			m_tpShineMove.value = m_v3LocalPosOri;
			// Indexed by the symbol, so only 0 to 4 fit here; symbol 2 flies to (238, 200).
			m_tpShineMove.to = m_vecPhotoPos[m_iBonusSymbol];

			m_tpShineMove.ResetToBeginning();
			m_tpShineMove.enabled = true;
		
			m_aniSymbolShine.gameObject.SetActive(true);
		}else if(m_cbSymbolAniOk != null){
			m_cbSymbolAniOk();
		}
	}
	/// <summary>
	/// Clears the odds flag and hides the label 0.8 s after the last odds step; the odds index
	/// stays at 6 until Init.
	/// </summary>
	IEnumerator oddsDisable(float delay){
		yield return new WaitForSeconds(delay);
 		m_bSymbolOddsShow = false;
		m_goOddsLabel.SetActive(false);
	}
	void shinePosOk(){
		m_tpShineMove.gameObject.SetActive(false);
	}
	//random Tree Ani Effect while StopLoop,Stop
	void randomTreeAni(){
		// Idle wobble from 1 to 1.3 in 0.2 s and back. It reuses the tree's TweenScale and does
		// not activate the tree itself.
		switch(m_iTreeRandomIndex){
		case 0:
			m_goMapTreeRock.GetComponent<TweenScale>().from = new Vector3(1f, 1f, 1f);
			m_goMapTreeRock.GetComponent<TweenScale>().to = new Vector3(1.3f, 1.3f, 1.3f);
			m_goMapTreeRock.GetComponent<TweenScale>().duration = 0.2f;
			m_goMapTreeRock.GetComponent<TweenScale>().eventReceiver = gameObject;
			// Replaces the callback name on the shared tween; onShowMapAniTween sets its own name
			// back at its index 0.
			m_goMapTreeRock.GetComponent<TweenScale>().callWhenFinished = "_treeRandomAniCB";
			m_goMapTreeRock.GetComponent<TweenScale>().ResetToBeginning();
			m_iTreeRandomIndex += 1;
			m_goMapTreeRock.GetComponent<TweenScale>().enabled = true;
			break;
		case 2:
			m_goMapTreeRock.GetComponent<TweenScale>().from = new Vector3(1.3f, 1.3f, 1.3f);
			m_goMapTreeRock.GetComponent<TweenScale>().to = new Vector3(1f, 1f, 1f);
			m_goMapTreeRock.GetComponent<TweenScale>().ResetToBeginning();
			m_iTreeRandomIndex += 1;
			m_goMapTreeRock.GetComponent<TweenScale>().enabled = true;
			break;
		}
	}
	void _treeRandomAniCB(){
		// Six callbacks make three out-and-back wobbles: 1 becomes 2, 3 becomes 0, and the sixth
		// stops the phase and zeroes its state.
		m_iTreeRandomIndex = (3 == m_iTreeRandomIndex) ? 0 : 2;
		m_iTreeRandomCount += 1;
		if(m_iTreeRandomCount >= 6){
			m_bRandomTreeAniShow = false;
			m_iTreeRandomIndex = 0;
			m_iTreeRandomCount = 0;
		}
	}
}
