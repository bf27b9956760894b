/*
 * Drives one slot-machine reel, using NGUI sprites, a UIPanel clip offset and tweens, through two
 * kinds of spin: a fake spin that cycles one sprite in place, and a real spin that scrolls five
 * symbol sprites through the panel's clip window. A controller starts a spin, later hands it a
 * result index and a stop delay, and may ask for a direct stop. It must call UpdateProcess once
 * per frame, because Unity's own Update here does nothing and every delay is counted in those
 * calls. All progress lives in the stcSpinVar struct, whose nState and nCounter pick what each
 * frame does. After the reel settles, the controller can poll the sound methods once, swap the
 * centre symbol to its hit sprite, or show effect animations over the reel.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// A spin runs only while a controller calls UpdateProcess each frame; otherwise the state stays
/// where it was left.
/// </summary>
public class FS_BaseSingleReelCtrl : MonoBehaviour
{
    /// <summary>
    /// Stored as an int in stcSpinVar.nState. Real spins reuse RunFakeSpin, StopFakeSpin and
    /// FinishFakeSpin; bFakeSpinFlag or bRealSpinFlag tells the two paths apart.
    /// </summary>
    public enum enumSpinState
    {
        None = 0,

        //假輪
        RunFakeSpin,
        StopFakeSpin,
        FinishFakeSpin,
        FakeSpinWaitToNone,

        //真輪
        RunRealSpin,
        RealSpinWaitStop,
        FinishRealSpin,
        RealSpipWaitToNone,

        Max
    }

    /// <summary>
    /// The code indexes slots 0 to 4 directly, so at least five sprites are needed; slot 2 is the
    /// centre and carries the result.
    /// </summary>
    public UISprite[] ctrlReelScript;//中間所有圖素顯示
    public UISprite ctrlFakeSpinSprite;//假輪圖素顯示
    public UISprite ctrlDarkMaskSprite;//暗色遮罩

    public TweenAlpha ctrlFlashWhiteSprite;//閃白動畫(停輪用)

    //bonusActive
    public UISpriteAnimation ctrlSymbolActiveWild;
    public UISpriteAnimation ctrlSymbolActiveEarth;
    public UISpriteAnimation ctrlSymbolActiveFire;
    public UISpriteAnimation ctrlSymbolActiveWater;
    public UISpriteAnimation ctrlSymbolActiveWood;
    public UISpriteAnimation ctrlSymbolActiveGold;

    /// <summary>
    /// Real scrolling shifts sprite names toward slot 0 and feeds new ones in at
    /// CENTER_SYMBOL_INDEX + 2.
    /// </summary>
    private const int CENTER_SYMBOL_INDEX = 2;//中間這格的index
    /// <summary>
    /// Rest position captured in Awake. Every scroll keeps baseLocalPosition.y - localPosition.y
    /// equal to the panel's clipOffset.y, so the clip window stays put on screen while the sprites
    /// move.
    /// </summary>
    private Vector3 baseLocalPosition;

  

	List<string> conFakeSpinSpriteName = new List<string>();//假輪滾動圖片
	List<string> conAllSymbolSpriteName = new List<string>();//所有圖片名稱
	List<string> conRealSpinSymbolListSpriteName = new List<string>();//真輪滾動圖片
	List<string> conAllHitSymbolSpriteName = new List<string>();//所有中獎閃爍圖片名稱

    /// <summary>
    /// Per real-spin symbol index, how many times that symbol has been placed on the reel during
    /// the current spin; used to spread symbols evenly and zeroed by startRealSpinSpin.
    /// </summary>
    private int[] aryRealSymbolShowTimes;

    /// <summary>
    /// Added to 9 when the real-spin index 9 is mapped to a sprite, so each reel number picks a
    /// different entry for that symbol.
    /// </summary>
    private int m_ReelNumber = 0;
    
    /// <summary>
    /// All per-spin state in one value-type struct, so a single Reset() call returns a reel to
    /// idle.
    /// </summary>
    private struct stcSingleReelSpinVar
    {
        public bool bFakeSpinFlag;              //假輪開關
        public int nFakeSpinIndex;              //假輪指向圖片index
        public float fFakeToNormalFirstOffset;  //假輪轉到正常圖案時，先偏移，再慢慢向下移動

        public bool bRealSpinFlag;              //真輪開關
        public int nRealSpinIndex;              //真輪指向圖片index
        public int nRealScrollSpeed;            //真輪滾動速度

        /// <summary>
        /// Holds an enumSpinState value; None (0) makes UpdateProcess return at once.
        /// </summary>
        public int nState;                      //狀態
        public int nCounter;                    //計數

        public int nStartDelayCnt;              //真假輪啟動延遲
        public int nAutoStopDelayCnt;           //自動停輪延遲
        public int nDelayCCnt;                  //保留(真輪啟動延遲時，可以直接停輪)

        public bool bGetResultFlag;             //設定開獎結果圖片index

        public int nFakeSpinResultIndex;        //假輪開獎結果圖片index
        public int nRealSpinResultIndex;        //真輪開獎結果圖片index

        public bool bDirectStop;				//直接停輪

		/// <summary>
		/// Stop-sound cue: 0 means not yet stopped, 1 means armed by the update loop, 2 means
		/// already reported by one of the bIsFakeSpin… methods, so each stop is reported once.
		/// </summary>
		public int nTouchSoundForReelStop;		//檢查 sound 要不要播

        /// <summary>
        /// The offset starts at 8 and is the only non-zero value, which sets the length of the
        /// fake-spin settle animation (traced in UpdateProcess).
        /// </summary>
        public void Reset()
        {
            bFakeSpinFlag = false; //假輪開關
            nFakeSpinIndex = 0; //假輪指向圖片index
            fFakeToNormalFirstOffset = 8f; //假輪轉到正常圖案時，先偏移，再慢慢向下移動

            bRealSpinFlag = false; //真輪開關
            nRealSpinIndex = 0; //真輪指向圖片index
            nRealScrollSpeed = 0; //真輪滾動速度

            nState = 0; //狀態
            nCounter = 0; //計數

            nStartDelayCnt = 0; //真假輪啟動延遲
            nAutoStopDelayCnt = 0; //自動停輪延遲
            nDelayCCnt = 0; //保留(真輪啟動延遲時，可以直接停輪)

            bGetResultFlag = false; //設定開獎結果圖片index

            nFakeSpinResultIndex = 0; //假輪開獎結果圖片index
            nRealSpinResultIndex = 0; //真輪開獎結果圖片index

            bDirectStop = false; //直接停輪

			nTouchSoundForReelStop = 0;
        }
    };


    /// <summary>
    /// A struct field, so calls such as stcSpinVar.Reset() change this reel's state in place.
    /// </summary>
    stcSingleReelSpinVar stcSpinVar;
    public int getSpinState()
    {
        return stcSpinVar.nState;
    }



    /// <summary>
    /// Replaces the fake-spin cycle; it must not be empty before a fake spin runs, as
    /// getFakeSpinSpriteName reads an element each frame.
    /// </summary>
    public void setFakeSpinSpriteName(params string[] sprite_name)
    {
        conFakeSpinSpriteName.Clear();

        for (int i = 0; i < sprite_name.Length; i++)
        {
            conFakeSpinSpriteName.Add(sprite_name[i]);
        }
    }
    /// <summary>
    /// Moves forward first and then wraps, so with 3 names and an index of 2 the result is entry 0;
    /// an empty list makes the List indexer throw.
    /// </summary>
    private string getFakeSpinSpriteName()
    {
        stcSpinVar.nFakeSpinIndex++;
        if (stcSpinVar.nFakeSpinIndex >= conFakeSpinSpriteName.ToArray().Length)
        {
            stcSpinVar.nFakeSpinIndex = 0;
        }

        return conFakeSpinSpriteName[stcSpinVar.nFakeSpinIndex];
    }

    public void setReelNumber(int nID)
    {
        m_ReelNumber = nID;
    }

    /// <summary>
    /// Indexed by result indices in the fake-spin and DirectShowNormalSymbol paths, which reject
    /// index 0, and kept parallel to the hit-sprite list.
    /// </summary>
    public void setAllSymbolSpriteName(params string[] sprite_name)
    {
        conAllSymbolSpriteName.Clear();

        for (int i = 0; i < sprite_name.Length; i++)
        {
            conAllSymbolSpriteName.Add(sprite_name[i]);
        }
    }


    /// <summary>
    /// Also reallocates the show-count array to the same length, so this must run before
    /// startRealSpinSpin; the balancing scan reads indices 1 to 8 and the index-10 mapping reads
    /// entry 14, so the list needs at least 15 names for those paths.
    /// </summary>
    public void setRealSpinSymbolSpriteName(params string[] sprite_name)
    {
        conRealSpinSymbolListSpriteName.Clear();

        for (int i = 0; i < sprite_name.Length; i++)
        {
            conRealSpinSymbolListSpriteName.Add(sprite_name[i]);
        }

        aryRealSymbolShowTimes = new int[ sprite_name.Length ];
        for (int i = 0; i < aryRealSymbolShowTimes.Length; i++)
        {
            aryRealSymbolShowTimes[i] = 0;
        }
    }


    /// <summary>
    /// Must line up index for index with the all-symbol list, because the hit/normal swaps move
    /// between the two lists by shared index.
    /// </summary>
    public void setAllHitSymbolSpriteName(params string[] sprite_name)
    {
        conAllHitSymbolSpriteName.Clear();

        for (int i = 0; i < sprite_name.Length; i++)
        {
            conAllHitSymbolSpriteName.Add(sprite_name[i]);
        }
    }


    
    void Awake()
    {
        // Taken once here; every later position change is computed relative to this value.
        baseLocalPosition = this.gameObject.transform.localPosition;
        stcSpinVar.Reset();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    //逐幀更新
    public void UpdateProcess()
    {
        // Idle reels cost nothing; every branch below returns after doing one frame's worth of
        // work.
        if (stcSpinVar.nState == (int)enumSpinState.None)
        {
            return;
        }
     

        //假輪
        if (stcSpinVar.bFakeSpinFlag == true)
        {
            //假輪
            //正常圖片隱藏、假輪圖片顯示
            if (stcSpinVar.nState == (int)enumSpinState.RunFakeSpin)
            {
                //等前一顆啟動才開始變
                if (stcSpinVar.nStartDelayCnt > 0)
                {
                    // Staggered start: each frame of nStartDelayCnt is used up before anything
                    // changes on screen.
                    stcSpinVar.nStartDelayCnt--;
                    return;
                }

                // Only on the first active frame are the normal sprites swapped for the single
                // fake-spin sprite.
                if (stcSpinVar.nCounter == 0)
                {
                    setNormalSymbolShowActive(false);
                    setFakeSpinShowActive(true);
                }

                //變換假輪圖片
                ctrlFakeSpinSprite.spriteName = getFakeSpinSpriteName();

                stcSpinVar.nCounter++;

                //收到開獎結果
                if (stcSpinVar.bGetResultFlag == true)
                {
                    // The state switches in the same frame the result flag is seen; stopping
                    // begins on the next call.
                    stcSpinVar.nState = (int)enumSpinState.StopFakeSpin;
                    stcSpinVar.nCounter = 0;
                }
                return;
            }
            else if (stcSpinVar.nState == (int)enumSpinState.StopFakeSpin)
            {
                //假輪未結束
                if (stcSpinVar.nAutoStopDelayCnt >= 0 && stcSpinVar.nCounter == 0)
                {
                    // While the stop delay is still positive the fake sprite keeps cycling; once
                    // it hits 0, this block still runs one more time without returning and falls
                    // through to the settle step on the same frame.
                    ctrlFakeSpinSprite.spriteName = getFakeSpinSpriteName();

                    //清除計數器
                    //直接停輪
                    if (stcSpinVar.bDirectStop == true)
                    {
                        // A direct stop zeroes the remaining delay, so the reel settles on this
                        // very frame.
                        stcSpinVar.nAutoStopDelayCnt = 0; //清除計數器
                    }

                    // Only a positive delay holds the reel here; with 0 the stop goes ahead at
                    // once, and a negative delay skips both this block and the sound arming below.
                    if (stcSpinVar.nAutoStopDelayCnt > 0)
                    {
                        stcSpinVar.nAutoStopDelayCnt--;
                        return;
                    }
                }

                // Arms the stop-sound cue once; if it is already 1 or 2 it is left alone, so the
                // sound is reported only once.
                if (stcSpinVar.nAutoStopDelayCnt == 0)
                {
                    //改變 stcSpinVar.nTouchSoundForReelStop 為 1
                    if (stcSpinVar.nTouchSoundForReelStop == 0)
                    {
                        stcSpinVar.nTouchSoundForReelStop = 1;
                    }
                }

                //一開始先指定
                if (stcSpinVar.nCounter == 0)
                {
                    // The settle step begins: normal sprites return, the centre gets the result
                    // and the other slots get random, distinct symbols.
                    setNormalSymbolShowActive(true);
                    setFakeSpinShowActive(false);

                    setFakeSpinStopSoonSymbolValue(stcSpinVar.nFakeSpinResultIndex);
                }

                //假輪圖片從中間轉到正位
//+++++++++++++++++++ 調整停輪滾動計數  +++++++++++++++++++++
                if (stcSpinVar.nCounter >= 0)
                {
                    if (stcSpinVar.nCounter > 0)
                    {
                        // With the starting offset of 8, the offsets on the calls with nCounter
                        // 0,1,2,3,4 are 8, 6, 4, 2 and 0, so the reel rises back to its rest
                        // position over five frames. The larger steps apply only to offsets of 10
                        // or more.
                        if (stcSpinVar.fFakeToNormalFirstOffset >= 30f)
                        {
                            stcSpinVar.fFakeToNormalFirstOffset -= 14f;
                        }
                        else if (stcSpinVar.fFakeToNormalFirstOffset >= 15f)
                        {
                            stcSpinVar.fFakeToNormalFirstOffset -= 7f;
                        }
                        else if (stcSpinVar.fFakeToNormalFirstOffset >= 10f)
                        {
                            stcSpinVar.fFakeToNormalFirstOffset -= 4f;
                        }
                        else if (stcSpinVar.fFakeToNormalFirstOffset >= 4f)
                        {
                            stcSpinVar.fFakeToNormalFirstOffset -= 2f;
                        }
                        else
                        {
                            stcSpinVar.fFakeToNormalFirstOffset = 0f;
                        }
                    }

                    // Applies the offset to both position and clip offset, so the sprites shift
                    // down by fGap inside a clip window that does not move.
                    setFakeSpinStopSoonScroll(stcSpinVar.fFakeToNormalFirstOffset);

                    if (stcSpinVar.fFakeToNormalFirstOffset == 0f)
                    {
                        // Reaching exactly 0 is guaranteed, because the final branch sets 0 rather
                        // than subtracting.
                        stcSpinVar.nState = (int)enumSpinState.FinishFakeSpin;
                        stcSpinVar.nCounter = 0;
                        return;
                    }
                }

                stcSpinVar.nCounter++;
                return;

            }
            else if (stcSpinVar.nState == (int)enumSpinState.FinishFakeSpin)
            {
                stcSpinVar.nCounter++;
                // The reel waits 10 calls and then resets to None; startFakeSpin and
                // startRealSpinSpin also accept FinishFakeSpin, so a new spin may cut this wait
                // short.
                if (stcSpinVar.nCounter >= 10)
                {
                    stcSpinVar.Reset();
                }
                return;
            }
        }



        //真輪
        if (stcSpinVar.bRealSpinFlag == true)
        {
            //正常圖片顯示、假輪圖片隱藏
            if (stcSpinVar.nState == (int)enumSpinState.RunFakeSpin)
            {
                //等前一顆啟動才開始變
                if (stcSpinVar.nStartDelayCnt > 0)
                {
                    stcSpinVar.nStartDelayCnt--;
                    return;
                }

                // Real spins scroll the normal sprites themselves, so the fake sprite is hidden
                // instead.
                if (stcSpinVar.nCounter == 0)
                {
                    setNormalSymbolShowActive(true);
                    setFakeSpinShowActive(false);
                }

                // Scrolls at the starting speed; each time one view height has passed, the sprites
                // shift and a new balanced symbol enters at the bottom.
                setRealSpinScroll(stcSpinVar.nRealScrollSpeed, false);

                stcSpinVar.nCounter++;

                //收到開獎結果
                if (stcSpinVar.bGetResultFlag == true)
                {
                    // Unlike the fake path there is no return here, but nothing else follows in
                    // this branch.
                    stcSpinVar.nState = (int)enumSpinState.StopFakeSpin;
                    stcSpinVar.nCounter = 0;
                }
            }
            else if (stcSpinVar.nState == (int)enumSpinState.StopFakeSpin)
            {
                //設定先爬滾一點，再停輪
                if (stcSpinVar.nAutoStopDelayCnt > 0 && stcSpinVar.nCounter == 0)
                {
                    // During the stop delay the reel keeps its full speed; a direct stop zeroes
                    // the delay so the slow-down starts next frame.
                    setRealSpinScroll(stcSpinVar.nRealScrollSpeed, false);
                    if (stcSpinVar.bDirectStop == true)
                    {
                        stcSpinVar.nAutoStopDelayCnt = 0;
                        return;
                    }

                    if (stcSpinVar.nAutoStopDelayCnt > 0)
                    {
                        stcSpinVar.nAutoStopDelayCnt--;
                        return;
                    }
                }
                else
                {
                    // Returns true only on frames where the scroll wrapped by one view height and
                    // a new symbol came in.
                    bool isOneSymbolEnd = setRealSpinScroll(stcSpinVar.nRealScrollSpeed, false);
                    // Any integer modulo 1 is 0, so this block runs on every frame of the
                    // slow-down.
                    if ((stcSpinVar.nCounter % 1) == 0)
                    {
                        if (stcSpinVar.bDirectStop == true)
                        {
                            // A direct stop forces the speed to 10 and clears the flag; the next
                            // line drops it to 9, so the reel stops at the next wrap. Because the
                            // flag is cleared, the stop is reported through bIsFakeSpinStopReel
                            // rather than the direct-stop poll.
                            stcSpinVar.nRealScrollSpeed = 10;
                            stcSpinVar.bDirectStop = false;
                        }

                        // Slows by 1 per frame only while the speed is 10 or more; for example,
                        // starting at 20 the speed reaches 9 after 11 frames, while a start below
                        // 10 never slows.
                        if (stcSpinVar.nRealScrollSpeed >= 10)
                        {
                            stcSpinVar.nRealScrollSpeed--;
                        }

                        //在最後一圖開始時停，等每個圖片數量平衡才結束
                        if (isOneSymbolEnd == true && stcSpinVar.nRealScrollSpeed < 10)
                        {
                            // Stops at the first wrap once the speed is below 10, so the freshly
                            // shifted slots can be overwritten with the result before they scroll
                            // into view.
                            stcSpinVar.nState = (int)enumSpinState.FinishFakeSpin;
                            stcSpinVar.nCounter = 0;
                            stcSpinVar.nTouchSoundForReelStop = 1; // the stop-sound cue, as the fake path arms it

							PutResultSymbolInScroll( stcSpinVar.nRealSpinResultIndex );
                            return;
                        }
                    }

                    stcSpinVar.nCounter++;
                    return;
                }
            }
            else if (stcSpinVar.nState == (int)enumSpinState.FinishFakeSpin)
            {
                //使用最後一圖靜態停輪
                if (getRealSpinY_Value() >= 243)
                {
                    // For the last stretch the speed depends on how far the clip offset has gone:
                    // from 243 up, it moves 1 per frame; from 210 to 242, 4 per frame; below 210
                    // it keeps the speed left from the slow-down.
                    stcSpinVar.nRealScrollSpeed = 1;
                }
                else if (getRealSpinY_Value() >= 210 && getRealSpinY_Value() <= 242 )
                {
                    stcSpinVar.nRealScrollSpeed = 4;
                }

                // No wrap in this mode: the offset keeps growing past one view height, so the
                // result sprite placed at the bottom slot scrolls toward the centre.
                setRealSpinScroll(stcSpinVar.nRealScrollSpeed, true);
                // Finishes only when the clip offset equals exactly twice the view height; until
                // then the counter just advances.
                if (getRealSpinOnStopPosition() == true)
                {
                    // The result index is used again, as an index into conAllSymbolSpriteName, whose
                    // sprite must be the one that scrolled in.
                    DirectShowNormalSymbol(stcSpinVar.nRealSpinResultIndex);

                    ResetNormalSymbolPosition();
                    stcSpinVar.Reset();
                    return;
                }

                stcSpinVar.nCounter++;
                return;
            }
        }
    }



    /// <summary>
    /// Toggles all five slot sprites together; the effect methods use this to hide the reel beneath
    /// their animations.
    /// </summary>
    public void setNormalSymbolShowActive(bool bFlag)
    {
        for (int i = 0; i < ctrlReelScript.Length; i++)
        {
            ctrlReelScript[i].gameObject.SetActive(bFlag);
        }
    }

    public void setFakeSpinShowActive(bool bFlag)
    {
        ctrlFakeSpinSprite.gameObject.SetActive(bFlag);
    }


    /// <summary>
    /// Index 0 and indices past the list end are logged and ignored. A valid call stops any spin at
    /// once, because it resets the state and position before setting the centre sprite.
    /// </summary>
    public void DirectShowNormalSymbol(int symbol_sprite_index)
    {
        if ((symbol_sprite_index <= 0) || (symbol_sprite_index >= conAllSymbolSpriteName.ToArray().Length))
        {
            Debug.LogError("DirectShowNormalSymbol para error !!!");
            return;
        }

        stcSpinVar.Reset();
        ResetNormalSymbolPosition();

        setNormalSymbolShowActive(true);
        setFakeSpinShowActive(false);
        ctrlReelScript[CENTER_SYMBOL_INDEX].spriteName = conAllSymbolSpriteName[symbol_sprite_index];
    }



    private void ResetNormalSymbolPosition()
    {
        // Restores both the position and the clip offset, keeping them in step at zero offset.
        this.gameObject.transform.localPosition = baseLocalPosition;

        // The reel object must carry a UIPanel; GetComponent by name returns null otherwise, and
        // the cast then fails on use.
        UIPanel panel_script = (UIPanel)this.gameObject.GetComponent("UIPanel");
        panel_script.clipOffset = new Vector2(0f, 0f);
    }






	//--------------------------------------- 假輪 start ------------------------------------

    //啟動假輪 有延遲時間
    public void startFakeSpin(int nSetDelayCnt)
    {
        // A new spin may start only from idle or from the finish wait; the Reset below clears any
        // leftover delay, result or sound cue.
        if ((stcSpinVar.nState != (int)enumSpinState.None) && 
				(stcSpinVar.nState != (int)enumSpinState.FinishFakeSpin))
        {
            Debug.LogError("startFakeSpin error !!! " + stcSpinVar.nState);
            return;
        }

		stcSpinVar.Reset();

        stcSpinVar.bFakeSpinFlag = true;
        

        //隨便找一張當指向index
        stcSpinVar.nFakeSpinIndex = Random.Range(0, conFakeSpinSpriteName.ToArray().Length);

        // The start delay is counted down in UpdateProcess before the reel first changes.
        stcSpinVar.nState = (int)enumSpinState.RunFakeSpin;
        stcSpinVar.nCounter = 0;
        stcSpinVar.nStartDelayCnt = nSetDelayCnt;
    }

    //設定假輪開獎結果 有延遲時間 0為不自動停
    public void setFakeSpinResultSymbol(int result_symbol_index, int nSetAutoStopCnt)
    {
        // A result is accepted only while the reel is running and has not already received one;
        // after the first result the state is StopFakeSpin, so a second call is rejected.
        if (stcSpinVar.nState != (int)enumSpinState.RunFakeSpin)
        {
            Debug.LogError("setFakeSpinResultSymbol error !!!");
            return;
        }

        // The result indexes the all-symbol list; 0 is rejected, matching the random filler, which
        // also avoids 0.
        if ((result_symbol_index <= 0) || (result_symbol_index >= conAllSymbolSpriteName.ToArray().Length))
        {
            Debug.LogError("setFakeSpinResultSymbol para error !!!");
            return;
        }

        stcSpinVar.bGetResultFlag = true;
        stcSpinVar.nFakeSpinResultIndex = result_symbol_index;
        // Counted in UpdateProcess calls; the reel keeps cycling for this many frames before it
        // settles.
        stcSpinVar.nAutoStopDelayCnt = nSetAutoStopCnt;
    }



    //假輪滾動至停止，中間會出現正常用的血圖檔當開獎結果，將正常圖案設定至使用
    private void setFakeSpinStopSoonSymbolValue(int result_symbol_index)
    {
        //不要一樣圖案
        bool[] aryTempChoice = new bool[conAllSymbolSpriteName.ToArray().Length];
        // Marks the result as taken so that no neighbouring slot repeats it.
        aryTempChoice[result_symbol_index] = true;

        for (int i = 0; i < ctrlReelScript.Length; i++)
        {
            if (i == CENTER_SYMBOL_INDEX)
            {
                continue;
            }

            int nChoice = 0;
            // Repeats until it finds an unused index other than 0, so with five slots the
            // all-symbol list needs at least six names (index 0, the result and four fillers) for
            // this loop to end.
            while (1==1)
            {
                nChoice = Random.Range( 0,  conAllSymbolSpriteName.ToArray().Length );
                if (nChoice == 0)
                {
                    continue;
                }

                if (aryTempChoice[nChoice] == true)
                {
                    continue;
                }

                break;
            }

            aryTempChoice[nChoice] = true;
            ctrlReelScript[i].spriteName = conAllSymbolSpriteName[nChoice];
        }

        // The centre is written last so it always shows the result, whatever the loop above chose.
        ctrlReelScript[CENTER_SYMBOL_INDEX].spriteName = conAllSymbolSpriteName[result_symbol_index];
    }

    //中間會顯示正常圖案，假輪圖案會轉到正位，拉回到正常界面位置
    private void setFakeSpinStopSoonScroll(float fGap)
    {
        // Position goes down by fGap while the clip offset goes up by fGap, which keeps the clip
        // region fixed on screen.
        this.gameObject.transform.localPosition = new Vector3(baseLocalPosition.x, baseLocalPosition.y - fGap, 0f);

        UIPanel panel_script = (UIPanel)this.gameObject.GetComponent("UIPanel");
        panel_script.clipOffset = new Vector2(0f, fGap);
    }


    //直接停輪
    public void setFakeSpinDirectStop()
    {
        // Direct stop is refused while a spin is starting or running without a result; it only
        // sets a flag that the update loop reads.
        if (stcSpinVar.nState != (int)enumSpinState.StopFakeSpin && stcSpinVar.nState != (int)enumSpinState.FinishFakeSpin &&
            stcSpinVar.nState != (int)enumSpinState.FakeSpinWaitToNone && stcSpinVar.nState != (int)enumSpinState.None)
        {
            Debug.LogError("setFakeSpinDirectStop Error !!!");
            return;
        }

        stcSpinVar.bDirectStop = true;
    }

    //閃停輪白用
    public void setFlashWhiteSprite()
    {
        // Re-activated and rewound on each call, so back-to-back stops restart the flash from the
        // start.
        ctrlFlashWhiteSprite.gameObject.SetActive(true);

        ctrlFlashWhiteSprite.ResetToBeginning();

        ctrlFlashWhiteSprite.ignoreTimeScale = true;
        ctrlFlashWhiteSprite.style = UITweener.Style.Once;
        ctrlFlashWhiteSprite.method = UITweener.Method.EaseInOut;

        // One ease-in-out fade from alpha 0.8 to 0 over 0.3 s, unaffected by Time.timeScale; the
        // object stays active after the fade ends.
        ctrlFlashWhiteSprite.from = 0.8f;
        ctrlFlashWhiteSprite.to = 0f;

        ctrlFlashWhiteSprite.duration = 0.3f;

        ctrlFlashWhiteSprite.PlayForward();
    }

    //設定暗色遮罩
    public void setSymbolDarkColor(bool bFlag)
    {
        ctrlDarkMaskSprite.gameObject.SetActive(bFlag);
    }


	//--------------------------------------- 假輪 end ------------------------------------



	//--------------------------------------- 真輪 start ------------------------------------

   //啟動真輪 有延遲時間
    public void startRealSpinSpin(int nSetDelayCnt, int nNowSymbolIndex, int nSpeed)
    {
        // Same entry rule as startFakeSpin: only from idle or from the finish wait.
        if ((stcSpinVar.nState != (int)enumSpinState.None) && 
				(stcSpinVar.nState != (int)enumSpinState.FinishFakeSpin))
        {
            Debug.LogError("startRealSpinSpin error !!! " + stcSpinVar.nState);
            return;
        }

		stcSpinVar.Reset();
        stcSpinVar.bRealSpinFlag = true;

        // Counts start from zero for each spin, so the balancing only spreads symbols within this
        // spin.
        for (int i = 0; i < aryRealSymbolShowTimes.Length; i++)
        {
            aryRealSymbolShowTimes[i] = 0;
        }

        //指定最初的圖片
        stcSpinVar.nRealSpinIndex = nNowSymbolIndex;
        // Fills all five slots and counts them before scrolling starts; the clip offset is then
        // reset to zero so the first wrap happens one full view height later.
        setRealSpinSymbolSprite(stcSpinVar.nRealSpinIndex, true);
        ResetNormalSymbolPosition();
        // The speed is the number of offset units added per frame.
        stcSpinVar.nRealScrollSpeed = nSpeed;

        stcSpinVar.nState = (int)enumSpinState.RunFakeSpin;
        stcSpinVar.nCounter = 0;
        stcSpinVar.nStartDelayCnt = nSetDelayCnt;
    }


	//空轉用 取得前一個圖片 真輪圖片共有13 1~9使用
    private int getPreviousRealSymbolIndex(int nIndex)
    {
        // Walks the indices 1 to length-1 as a cycle that skips 0: with 13 names, the index before
        // 1 is 12.
        int nLength = conRealSpinSymbolListSpriteName.ToArray().Length;

        if (nIndex == 0 || nIndex >= nLength)
        {
            Debug.LogError("getPreviousRealSymbolIndex Error !!! nIndex == 0 || nIndex >= nLength");
            return -1;
        }

        // Index 1 wraps back to the last index, never to 0.
        if (nIndex == 1)
        {
            return (nLength - 1);
        }

        return (nIndex - 1);
    }

	//空轉用 取得下一個圖片 真輪圖片共有13 1~9使用
    private int getNextRealSymbolIndex(int nIndex)
    {
        // Returns -1 for 0 or an out-of-range index; otherwise it steps forward, and the last
        // index wraps to 1.
        int nLength = conRealSpinSymbolListSpriteName.ToArray().Length;

        if (nIndex == 0 || nIndex >= nLength)
        {
            Debug.LogError("getNextRealSymbolIndex Error !!! nIndex == 0 || nIndex >= nLength , " + nIndex + " , " + nLength + " , " + this.gameObject.name);
            return -1;
        }

        // With 13 names, the index after 12 is 1.
        if (nIndex == (nLength - 1))
        {
            return 1;
        }

        return (nIndex + 1);
    }

    private int getReelSymbolForRandomOne()
    {
        // Looks only at symbol indices 1 to 8, so the array must hold at least 9 entries; the rest
        // are counted elsewhere but never chosen here.
        int nMinTimes = 99999999;

        for (int i = 1; i <= 8; i++)
        {
            if (aryRealSymbolShowTimes[i] < nMinTimes)
            {
                nMinTimes = aryRealSymbolShowTimes[i];
            }
        }


        // Counts the ties at the lowest show count; for example, counts 1,0,0,2,1,1,1,1 for
        // indices 1 to 8 give a minimum of 0 shared by indices 2 and 3.
        int nSameMinTimesCount = 0;
        for (int i = 1; i <= 8; i++)
        {
            if (aryRealSymbolShowTimes[i] == nMinTimes)
            {
                nSameMinTimesCount++;
            }
        }

        int[] aryTempChoice = new int[nSameMinTimesCount];
        for (int i = 0; i < aryTempChoice.Length; i++)
        {
            aryTempChoice[i] = 0;
        }

        int nArrayIndex = 0;
        // Collects the tied indices in ascending order; in the example above the array becomes {2,
        // 3}.
        for (int i = 1; i <= 8; i++)
        {
            if (aryRealSymbolShowTimes[i] == nMinTimes)
            {
                aryTempChoice[nArrayIndex] = i;

                nArrayIndex++;
            }
        }


        // A single least-shown symbol is returned without drawing a random number.
        if (nSameMinTimesCount == 1)
        {
            return aryTempChoice[0];
        }

        // Otherwise one tie is picked uniformly; Random.Range with ints excludes the upper bound.
        int nRandomIndex = Random.Range(0, nSameMinTimesCount);
        if (aryTempChoice[nRandomIndex] >= 9)
        {
            Debug.Log("aryTempChoice[ nRandomIndex ] >= 9!!!" );
        }
        return aryTempChoice[nRandomIndex];
    }


    private void setRealSpinSymbolSprite(int nCenterSymbolIndex, bool bInitFlag)
    {
        //首次啟動真輪時
        if (bInitFlag == true)
        {
            //先把中間指定好
			if( nCenterSymbolIndex == 9 )
			{
				// Index 9 takes the sprite at 9 plus the reel number, and index 10 takes entry 14;
				// other indices map directly. The count below is kept under the unmapped index.
				ctrlReelScript[CENTER_SYMBOL_INDEX].spriteName = conRealSpinSymbolListSpriteName[ nCenterSymbolIndex +m_ReelNumber ];
			}
			else if( nCenterSymbolIndex == 10 )
			{
				ctrlReelScript[CENTER_SYMBOL_INDEX].spriteName = conRealSpinSymbolListSpriteName[ 14];
			}
			else
			{
				ctrlReelScript[CENTER_SYMBOL_INDEX].spriteName = conRealSpinSymbolListSpriteName[ nCenterSymbolIndex];
			}
			aryRealSymbolShowTimes[ nCenterSymbolIndex ]++;


            // The four neighbours are filled one at a time; each pick raises a count, so later
            // picks lean toward symbols not yet shown.
            int nSymbolIndex = getReelSymbolForRandomOne();

            ctrlReelScript[CENTER_SYMBOL_INDEX - 1].spriteName = conRealSpinSymbolListSpriteName[nSymbolIndex];
            aryRealSymbolShowTimes[nSymbolIndex]++;


            nSymbolIndex = getReelSymbolForRandomOne();
            ctrlReelScript[CENTER_SYMBOL_INDEX - 2].spriteName = conRealSpinSymbolListSpriteName[nSymbolIndex];
            aryRealSymbolShowTimes[nSymbolIndex]++;


            nSymbolIndex = getReelSymbolForRandomOne();
            ctrlReelScript[CENTER_SYMBOL_INDEX + 1].spriteName = conRealSpinSymbolListSpriteName[nSymbolIndex];
            aryRealSymbolShowTimes[nSymbolIndex]++;

            nSymbolIndex = getReelSymbolForRandomOne();
            ctrlReelScript[CENTER_SYMBOL_INDEX + 2].spriteName = conRealSpinSymbolListSpriteName[nSymbolIndex];
            aryRealSymbolShowTimes[nSymbolIndex]++;
        }
        else
        {
            //改變指向的圖片
            ctrlReelScript[0].spriteName = ctrlReelScript[1].spriteName;
            // Shifts the names up one slot in order from top to bottom, so each slot copies the
            // old value of the slot below before that slot is overwritten; then only the bottom
            // slot needs a new symbol. nCenterSymbolIndex is not read in this branch.
            ctrlReelScript[1].spriteName = ctrlReelScript[2].spriteName;
            ctrlReelScript[2].spriteName = ctrlReelScript[3].spriteName;
            ctrlReelScript[3].spriteName = ctrlReelScript[4].spriteName;


            int nSymbolIndex = getReelSymbolForRandomOne();
            ctrlReelScript[CENTER_SYMBOL_INDEX + 2].spriteName = conRealSpinSymbolListSpriteName[nSymbolIndex];
            aryRealSymbolShowTimes[nSymbolIndex]++;
        }
    }

    //檢查是否程式位置偏移到底
    private bool getRealSpinOnStopPosition()
    {
        UIPanel panel_script = (UIPanel)this.gameObject.GetComponent("UIPanel");

        // An exact float comparison with twice the truncated view height; it matches only if the
        // scroll steps land on that value.
        if (panel_script.clipOffset.y == (((int)panel_script.GetViewSize().y) * 2))
        {
            return true;
        }

        return false;
    }

    //取得滑輪最大偏移
    private int getRealSpinY_Size()
    {
        UIPanel panel_script = (UIPanel)this.gameObject.GetComponent("UIPanel");

        return (int)panel_script.GetViewSize().y * 2;
    }
    //取得滑輪目前偏移
    private int getRealSpinY_Value()
    {
        UIPanel panel_script = (UIPanel)this.gameObject.GetComponent("UIPanel");

        // Truncates toward zero; the final-approach speed thresholds compare against this integer.
        return (int)panel_script.clipOffset.y;
    }

    //真輪偏移滾動 判斷有沒有滾完一輪
    private bool setRealSpinScroll(int nSpeedGap, bool bSpinToResult)
    {
        // Moves the reel by nSpeedGap each call and reports whether it wrapped. When the next step
        // would reach one view height, it first shifts the sprites and takes one view height off
        // the offset. Example, with a view height of 100 and a speed of 10: an offset of 95 drops
        // to -5 and then rises to 5, and localPosition.y ends at base - 5.
        bool bFinishOneSymbol = false;

        Vector3 gameObjectPosition = this.gameObject.transform.localPosition;
        UIPanel panel_script = (UIPanel)this.gameObject.GetComponent("UIPanel");
        Vector2 clipOffset = panel_script.clipOffset;


        if (bSpinToResult == false)
        {
            //偵測進位
            if ((clipOffset.y + nSpeedGap) >= ((int)panel_script.GetViewSize().y))
            {
                //切換下一張圖片在下方
                int nNextIndex = getNextRealSymbolIndex(stcSpinVar.nRealSpinIndex);
                // The symbol index steps through the 1..length-1 cycle, but the incoming sprite
                // itself comes from the balancing pick.
                stcSpinVar.nRealSpinIndex = nNextIndex;
                setRealSpinSymbolSprite(stcSpinVar.nRealSpinIndex, false);


                // Rebuilds the position from the base rather than the current value, so the
                // position and the offset stay in step after the wrap.
                Vector3 v3tmp = baseLocalPosition;
                v3tmp.y -= (clipOffset.y - panel_script.GetViewSize().y);
                this.gameObject.transform.localPosition = v3tmp;


                Vector2 clipOffset2 = Vector2.zero;
                clipOffset2.y += (clipOffset.y - panel_script.GetViewSize().y);
                panel_script.clipOffset = clipOffset2;

                bFinishOneSymbol = true;
            }
        }

        //真輪滾動
        {
            // This step runs on every call, wrapped or not, and in result mode it is the only
            // movement.
            Vector3 v3tmp = this.gameObject.transform.localPosition;
            v3tmp.y -= nSpeedGap;
            this.gameObject.transform.localPosition = v3tmp;

            Vector2 clipOffset2 = panel_script.clipOffset;
            clipOffset2.y += nSpeedGap;
            panel_script.clipOffset = clipOffset2;
        }

        return bFinishOneSymbol;
    }

    public void setRealSpinResultSymbol(int result_symbol_index, int nSetAutoStopCnt)
    {
        // As with the fake result, this is accepted only once per spin, while the reel is running.
        if (stcSpinVar.nState != (int)enumSpinState.RunFakeSpin)
        {
            Debug.LogError("setRealSpinResultSymbol error !!!");
            return;
        }

        // Range-checked against the real-spin list; index 0 is rejected.
        if ((result_symbol_index <= 0) || (result_symbol_index >= conRealSpinSymbolListSpriteName.ToArray().Length))
        {
            Debug.LogError("setRealSpinResultSymbol para error !!!");
            return;
        }

        stcSpinVar.bGetResultFlag = true;

        stcSpinVar.nRealSpinResultIndex = result_symbol_index;
        stcSpinVar.nAutoStopDelayCnt = nSetAutoStopCnt;
    }


    private void PutResultSymbolInScroll(int result_symbol_index)
    {
        // Uses the same 9 and 10 mapping as the initial fill, so the result sprite matches the one
        // DirectShowNormalSymbol sets when the reel finishes.
        ctrlReelScript[CENTER_SYMBOL_INDEX + 2].spriteName = conRealSpinSymbolListSpriteName[(result_symbol_index == 9) ? 9 + m_ReelNumber : (result_symbol_index == 10) ? 14 : result_symbol_index];

        while (1 == 1)
        {
            // Fills slot 3 with a random symbol from 1 to 8 whose sprite name differs from both
            // the result and the centre; if every name in 1..8 matched one of those two, this loop
            // could not end.
            int nRand = Random.Range(0, 9);
            if (nRand == 0)
            {
                continue;
            }

            if (ctrlReelScript[CENTER_SYMBOL_INDEX + 2].spriteName.CompareTo(conRealSpinSymbolListSpriteName[nRand]) == 0)
            {
                continue;
            }

            if (ctrlReelScript[CENTER_SYMBOL_INDEX].spriteName.CompareTo(conRealSpinSymbolListSpriteName[nRand]) == 0)
            {
                continue;
            }

            ctrlReelScript[CENTER_SYMBOL_INDEX + 1].spriteName = conRealSpinSymbolListSpriteName[nRand];

            break;
        }
    }


	//--------------------------------------- 真輪 end ------------------------------------



	//--------------------------------------- Sound start ----------------------------------

	public bool bIsFakeSpinStopReel()
	{
		// A one-shot poll for a normal stop: it returns true once after the update loop arms the
		// cue, then moves the cue to 2 so later polls return false until the next spin resets it.
		if( (stcSpinVar.bDirectStop == false) && (stcSpinVar.nTouchSoundForReelStop == 1) )
		{
			stcSpinVar.nTouchSoundForReelStop = 2;
            return true;
		}
        return false;
	}

	public bool bIsFakeSpinDirectStopReel()
	{
		// The same one-shot cue, reported only while the direct-stop flag is still set. On real
		// reels the slow-down clears that flag, so only the fake path can report here.
		if( (stcSpinVar.bDirectStop == true) && (stcSpinVar.nTouchSoundForReelStop == 1) )
		{
			stcSpinVar.nTouchSoundForReelStop = 2;
			return true;
		}
		return false;
	}

	//-------------------------------------------------------------------------------------

	public void setBonusSymbolEftShowActive(bool bFlag)
	{
	}

	/// <summary>
	/// Always reports finished; setBonusSymbolEftShowActive does nothing, so there is no bonus
	/// effect to wait for.
	/// </summary>
	public bool getBonusSymbolEftFinish()
	{
		return true;
	}

	/// <summary>
	/// Showing the effect hides all five slot sprites and restarts the animation from its first
	/// frame; hiding it brings the slots back.
	/// </summary>
	public void setWildSymbolEftShowActive(bool bFlag)
	{
		ctrlSymbolActiveWild.gameObject.SetActive(bFlag);

		if (bFlag == true)
		{
			setNormalSymbolShowActive(false);

			ctrlSymbolActiveWild.ResetToBeginning();
			ctrlSymbolActiveWild.Play();
		}
		else
		{
			setNormalSymbolShowActive(true);
		}
	}

	/// <summary>
	/// IDs 0 to 4 select one element animation. With any other ID, true hides the slots and shows
	/// nothing, while false still restores the slots.
	/// </summary>
	public void setElementSymbolEftShowActive(bool bFlag, int nElementID)
	{
        switch (nElementID)
        {
            case 0:
                ctrlSymbolActiveEarth.gameObject.SetActive(bFlag);
                break;
            case 1:
                ctrlSymbolActiveFire.gameObject.SetActive(bFlag);
                break;
            case 2:
                ctrlSymbolActiveWater.gameObject.SetActive(bFlag);
                break;
            case 3:
                ctrlSymbolActiveWood.gameObject.SetActive(bFlag);
                break;
            case 4:
                ctrlSymbolActiveGold.gameObject.SetActive(bFlag);
                break;
        }

		// Each activation rewinds and restarts the chosen element animation.
		if (bFlag == true)
		{
			setNormalSymbolShowActive(false);

            switch (nElementID)
            {
                case 0:
                    ctrlSymbolActiveEarth.ResetToBeginning();
                    ctrlSymbolActiveEarth.Play();
                    break;
                case 1:
                    ctrlSymbolActiveFire.ResetToBeginning();
                    ctrlSymbolActiveFire.Play();
                    break;
                case 2:
                    ctrlSymbolActiveWater.ResetToBeginning();
                    ctrlSymbolActiveWater.Play();
                    break;
                case 3:
                    ctrlSymbolActiveWood.ResetToBeginning();
                    ctrlSymbolActiveWood.Play();
                    break;
                case 4:
                    ctrlSymbolActiveGold.ResetToBeginning();
                    ctrlSymbolActiveGold.Play();
                    break;
            }

		}
		else
		{
            // Turning off hides all five element animations, whichever ID was passed, so a wrong
            // ID cannot leave one showing.
            setNormalSymbolShowActive(true);

            ctrlSymbolActiveEarth.gameObject.SetActive(false);
            ctrlSymbolActiveFire.gameObject.SetActive(false);
            ctrlSymbolActiveWater.gameObject.SetActive(false);
            ctrlSymbolActiveWood.gameObject.SetActive(false);
            ctrlSymbolActiveGold.gameObject.SetActive(false);
		}
	}

    /////////////////////
    public void setNormalSymbolToHitSymbolSpriteName()
    {
        int nIndex = -1;

        // Finds the centre sprite's index in the all-symbol list, where the first match wins, and
        // uses that index in the parallel hit list.
        for (int i = 0; i < conAllSymbolSpriteName.ToArray().Length; i++)
        {
            if (ctrlReelScript[CENTER_SYMBOL_INDEX].spriteName.CompareTo(conAllSymbolSpriteName[i]) == 0)
            {
                nIndex = i;
                break;
            }
        }

        if (nIndex == -1)
        {
            Debug.LogError("nIndex == -1 , Error !!! " + ctrlReelScript[CENTER_SYMBOL_INDEX].spriteName);
            return;
        }

        // Throws if the hit list is shorter than the matched index, so the two lists must be the
        // same length.
        ctrlReelScript[CENTER_SYMBOL_INDEX].spriteName = conAllHitSymbolSpriteName[nIndex];
    }

    public void setHitSymbolToNormalSymbolSpriteName()
    {
        int nIndex = -1;

        // The reverse lookup; a centre that already shows a normal sprite is not found here, and
        // the call only logs an error.
        for (int i = 0; i < conAllHitSymbolSpriteName.ToArray().Length; i++)
        {
            if (ctrlReelScript[CENTER_SYMBOL_INDEX].spriteName.CompareTo(conAllHitSymbolSpriteName[i]) == 0)
            {
                nIndex = i;
                break;
            }
        }

        if (nIndex == -1)
        {
            Debug.LogError("nIndex == -1 , Error !!!");
            return;
        }

        // Restores the normal sprite at the shared index, undoing
        // setNormalSymbolToHitSymbolSpriteName.
        ctrlReelScript[CENTER_SYMBOL_INDEX].spriteName = conAllSymbolSpriteName[nIndex];
    }
    /////////////////////


}
