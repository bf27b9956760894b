/*
 * Runs the five reels. It starts them scrolling, writes symbol codes into their real and fake
 * sprites, and stops them either all at once or one by one with suspense pauses on reels that
 * could complete a free-game scatter. Update polls two flags set from outside: m_bNowStop forces
 * every reel to finish, and m_bSlowStop works out the suspense range from the scatter flags in
 * Laura_GameData and starts _slowStop. After the spin, setDinosaurWild turns changed cells into
 * wilds with bomb, shake and shrink effects.
 */
using UnityEngine;
using System.Collections;

public class Laura_WheelScrollMgr : MonoBehaviour 
{
	public Laura_WheelScroll[] WheelScroll;
	public Laura_SymbolAnimation Animate;
	public GameObject[] box;

	/// <summary>
	/// Requests read by Update; each is cleared once it has been handled.
	/// </summary>
	public bool m_bNowStop = false;
	public bool m_bSlowStop = false;
	/// <summary>
	/// FreeSymbolReel[r] is 1 when reel r holds at least one scatter.
	/// </summary>
	int[] FreeSymbolReel = new int[5];
	int FirstSuspenseReel = 0; 
	int LastSuspenseReel = 0;
	System.Collections.IEnumerator SlowStopRoutine;


	/// <summary>
	/// Public and static: 1 after a reel stopped with suspense, 0 otherwise. Here it picks the
	/// scatter-sound delay.
	/// </summary>
	public static int m_iTop;
	Laura_SoundMgr SoundMgr;
	public Laura_BombHitBox BombBox;
	public Laura_Shake Shake;
	Laura_MainGame MainMgr;

	// Use this for initialization
	void Awake()
	{
	
	}

	// Use this for initialization
	void Start ()
	{
		SoundMgr = Laura_GlobalResource.Instance.SndMgr;
		MainMgr = Laura_GlobalResource.Instance.MainGameMgr;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_bNowStop)
		{
			// The slow-stop coroutine is cancelled first so that it cannot stop reels again after
			// they are forced done.
			StopCoroutine(SlowStopRoutine);

			for (int i = 0; i < 5; i++)
			{
				WheelScroll[i].m_bStartScroll = false;
				WheelScroll[i].NowStop();
				
				// Marks all five reels ended and DONE; repeating this for each outer reel gives
				// the same result.
				for (int j = 0; j < 5; j++)
				{
					WheelScroll[j].m_bEnd = true;
					WheelScroll[j].m_stu = Laura_WheelScroll.State.DONE;
				}
			}

			m_bNowStop = false;
		}
		
		else if (m_bSlowStop)
		{		
			
			// Clears every reel's end flag, so getAllReelIsFinishSpin reports false until reel 4
			// ends again.
			for(int i = 0; i < 5; i++)
			{
				WheelScroll[i].m_bEnd = false;
			}
			
			FirstSuspenseReel = 0;
			LastSuspenseReel = 0;
			for(int i = 0;i < 5; i++)
			{
				FreeSymbolReel[i] = 0;
			}

			// Cell i sits on reel i % 5.
			for(int i = 0;i < 15; i++)
			{
				if (Laura_GameData.m_sMWinInfo.m_cFreeScattorIs[i] != 0)
				{
					FreeSymbolReel[i % 5] = 1;
				}
			}

			// Without scatter odds both bounds stay 0, and _slowStop also checks the odds, so no
			// reel gets suspense.
			if (Laura_GameData.m_sMWinInfo.m_iFreeScattorOdds > 0)
			{
				for (int i = 0; i < 5; i++)
				{
					// FirstSuspenseReel becomes the reel after the second scatter reel. Example:
					// scatters on reels 0 and 2 give 3.
					if (FreeSymbolReel[i] == 1)
					{
						FirstSuspenseReel += 1;
					}
					if (FirstSuspenseReel == 2)
					{
						FirstSuspenseReel = i + 1;
						break;
					}
				}

				for (int i = 0; i < 5; i++)
				{
					// LastSuspenseReel becomes the reel of the third scatter, or 5 if only two are
					// found by reel 4. Suspense runs on reels FirstSuspenseReel..LastSuspenseReel.
					if (FreeSymbolReel[i] == 1)
					{
						LastSuspenseReel += 1;
					}
					if (LastSuspenseReel == 3)
					{
						LastSuspenseReel = i;
						break;
					}
					if (LastSuspenseReel == 2 && i == 4)
					{
						LastSuspenseReel = 5;
					}
				}


			}

			SlowStopRoutine = _slowStop();

			StartCoroutine(SlowStopRoutine);
			m_bSlowStop = false;
		}
	} 
	
	
	/// <summary>
	/// Waits 1 s, then stops the reels in order. A normal reel stops after 0.3 s. A suspense reel
	/// first shows box[i - 2] and plays the hand-up sound on channel 1 for 2 s, then stops, then
	/// waits 1.2 s before its box is hidden. Example: scatters on reels 0, 2 and 3 give
	/// FirstSuspenseReel 3 and LastSuspenseReel 3, so only reel 3 gets suspense, using box[1].
	/// </summary>
	System.Collections.IEnumerator _slowStop()
	{
		int freecount = 0;
		yield return new WaitForSeconds(1.0f);

		for(int i = 0;i < 5; i++)
		{
			
			if (i >= FirstSuspenseReel && Laura_GameData.m_sMWinInfo.m_iFreeScattorOdds > 0 && i <= LastSuspenseReel)
			{
				box[i-2].gameObject.SetActive(true);
				SoundMgr.Play(SoundMgr.VOICE_WHEEL_HANDUP, false, -1, 1);
				yield return new WaitForSeconds(2f);
				SoundMgr.StopSoundByOrder(1);
				m_iTop = 1;
			}
			else
			{
				yield return new WaitForSeconds(0.3f);
				m_iTop = 0;
			}

			
			// The reel is only switched into its slow-stop state here; the reel itself completes
			// the stop.
			WheelScroll[i].m_bStartScroll = false;
			WheelScroll[i].m_bSlowStopState = true;
			WheelScroll[i].m_stu = Laura_WheelScroll.State.NONE;
			
			// freecount counts scatter reels in stop order, so the n-th scatter reel plays sound
			// number n + 1.
			if (FreeSymbolReel[i] == 1)
			{
				StartCoroutine(_delayFreeSymSound(freecount, m_iTop));
				freecount += 1;
			}

			if (i >= FirstSuspenseReel && Laura_GameData.m_sMWinInfo.m_iFreeScattorOdds > 0 && i <= LastSuspenseReel)
			{
				yield return new WaitForSeconds(1.2f);
				box[i-2].gameObject.SetActive(false);
			}
		}

	}

	/// <summary>
	/// Waits 0.2 s after a normal stop or 0.4 s after a suspense stop, then plays the free-game or
	/// main-game scatter clip for this count. A count above 4 plays nothing.
	/// </summary>
	System.Collections.IEnumerator _delayFreeSymSound(int freecount, int afterSuspense)
	{
		if (afterSuspense == 0)
		{
			yield return new WaitForSeconds(0.2f);
		}
		else
		{
			yield return new WaitForSeconds(0.4f);
		}
		
		if (MainMgr.isFreeGameStart())
		{
			if (freecount == 0)
			{
				SoundMgr.Play(SoundMgr.VOICE_FREEGAME_FREESYMBOL1, false);
			}
			else if (freecount == 1)
			{
				SoundMgr.Play(SoundMgr.VOICE_FREEGAME_FREESYMBOL2, false);
			}
			else if (freecount == 2)
			{
				SoundMgr.Play(SoundMgr.VOICE_FREEGAME_FREESYMBOL3, false);
			}
			else if (freecount == 3)
			{
				SoundMgr.Play(SoundMgr.VOICE_FREEGAME_FREESYMBOL4, false);
			}
			else if (freecount == 4)
			{
				SoundMgr.Play(SoundMgr.VOICE_FREEGAME_FREESYMBOL5, false);
			}
		}
		else
		{
			if (freecount == 0)
			{
				SoundMgr.Play(SoundMgr.VOICE_MAINGAME_FREESYMBOL1, false);
			}
			else if (freecount == 1)
			{
				SoundMgr.Play(SoundMgr.VOICE_MAINGAME_FREESYMBOL2, false);
			}
			else if (freecount == 2)
			{
				SoundMgr.Play(SoundMgr.VOICE_MAINGAME_FREESYMBOL3, false);
			}
			else if (freecount == 3)
			{
				SoundMgr.Play(SoundMgr.VOICE_MAINGAME_FREESYMBOL4, false);
			}
			else if (freecount == 4)
			{
				SoundMgr.Play(SoundMgr.VOICE_MAINGAME_FREESYMBOL5, false);
			}
		}
	}

	/// <summary>
	/// Only reels whose m_bStartScroll is already set start scrolling; each gets 40, its own list
	/// and its reel index.
	/// </summary>
	public void startScroll (sbyte[] list1, sbyte[] list2, sbyte[] list3, sbyte[] list4, sbyte[] list5)
	{
		for (int i = 0; i < 5; i++)
		{
			if (WheelScroll[i].m_bStartScroll)
			{
				if (i == 0)
				{
					WheelScroll[i].startRealScroll(40, list1, 0);
				}

				if (i == 1)
				{
					WheelScroll[i].startRealScroll(40, list2, 1);
				}

				if (i == 2)
				{
					WheelScroll[i].startRealScroll(40, list3, 2);
				}

				if (i == 3)
				{
					WheelScroll[i].startRealScroll(40, list4, 3);
				}

				if (i == 4)
				{
					WheelScroll[i].startRealScroll(40, list5, 4);
				}
			}
		}
	}
	
	/// <summary>
	/// Cell i goes to reel i % 5, sprite slot 2 - i / 5. Example: cell 7 lands on reel 2, slot 1;
	/// cell 0 lands on reel 0, slot 2.
	/// </summary>
	public void setSymbolReelGroupData( sbyte[] list )
	{
		for (int i = 0; i < list.Length; i++)
		{
			WheelScroll[i%5].SetSymbol(WheelScroll[i%5].ctrlRealSprite[2-(i-i%5)/5], list[i]);
		}
	}

	/// <summary>
	/// Same cell-to-slot mapping as setSymbolReelGroupData, but into the fake sprites.
	/// </summary>
	public void setPreReelData(sbyte[] Final)
	{
		for (int i = 0; i < Final.Length; i++)
		{
			WheelScroll[i%5].SetSymbol(WheelScroll[i%5].ctrlFakeSprite[2-(i-i%5)/5], Final[i]);
		}

		// Slot 3 of each fake reel gets a random code from 0 to 18, because the int Random.Range
		// excludes its upper bound.
		for (int i = 0; i < 5; i++)
		{
			WheelScroll[i].SetSymbol(WheelScroll[i].ctrlFakeSprite[3], Random.Range(0, 19));
		}
	}

	/// <summary>
	/// Completion is judged from reel 4's end flag alone. When it is set, boxes 0 to 2 are hidden;
	/// these are the boxes _slowStop uses for reels 2 to 4.
	/// </summary>
	public bool getAllReelIsFinishSpin()
	{
		bool isFinish = false;

		if (!WheelScroll[4].m_bEnd)
		{

		}
		else
		{
			for (int i = 0; i < 3; i++)
			{
				box[i].gameObject.SetActive(false);
			}
			isFinish = true;
		}

		return isFinish;
	}

	/// <summary>
	/// true hides the real sprite under each winning cell with final code 1 or 13, the same cells
	/// Laura_SymbolAnimation.ContinueShow animates. false shows all 15 again.
	/// </summary>
	public void setSymbolActive(bool bShowWin)
	{
		if (bShowWin)
		{
			for (int i = 0; i < 15; i++)
			{
				if (Laura_GameData.m_sMWinInfo.m_cSymWinIs[i] != 0)
				{
					if (Laura_GameData.m_sMWinInfo.m_iSymFinalWild[i] == 1 || Laura_GameData.m_sMWinInfo.m_iSymFinalWild[i] == 13)
					{
						WheelScroll[i%5].ctrlRealSprite[2-(i-i%5)/5].gameObject.SetActive(false);
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < 15; i++)
			{
				WheelScroll[i%5].ctrlRealSprite[2-(i-i%5)/5].gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// A cell is bombed when its pre-wild and final-wild codes differ. Bombed cells are visited
	/// reel by reel, top to bottom by j. The first bomb comes after 2.25 s with a shake. The bomb
	/// whose index equals count / 2 waits 4.625 - 0.25 * index seconds and shakes again, and the
	/// others are 0.125 s apart. Example: with 4 bombs, bomb 2 waits 4.125 s. With 1 bomb, count /
	/// 2 is 0, so the first branch handles it.
	/// </summary>
	public System.Collections.IEnumerator setDinosaurWild()
	{
		int[] bombed = new int[15];
		int count = 0;

		for (int i = 0; i < 15; i++)
		{
			if (Laura_GameData.m_sMWinInfo.m_iSymPreWild[i] != Laura_GameData.m_sMWinInfo.m_iSymFinalWild[i])
			{
				bombed[i] = 1;
			}
			else
			{
				bombed[i] = 0;
			}
		}

		for (int i = 0; i < 15; i++)
		{
			if (bombed[i] == 1)
			{
				count += 1;
			}
		}

		int bombIndex = 0;
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				// Cell i + 5 * j is reel i, sprite slot 2 - j, matching the mapping in
				// setSymbolReelGroupData.
				if (bombed[i+5*j] == 1)
				{
					if (bombIndex == 0)
					{
						yield return new WaitForSeconds(2.25f);
						Shake.ShakeSwitch = true;
						Animate.BombAnimation(i+5*j);
						yield return new WaitForSeconds(0.125f);
						bombIndex += 1;
					}
					else if (bombIndex == count/2)
					{
						yield return new WaitForSeconds(4.625f - (0.25f*bombIndex));
						Shake.ShakeSwitch = true;
						Animate.BombAnimation(i+5*j);
						bombIndex += 1;
						yield return new WaitForSeconds(0.125f);
					}
					else
					{
						yield return new WaitForSeconds(0.125f);
						Animate.BombAnimation(i+5*j);
						yield return new WaitForSeconds(0.125f);
						bombIndex += 1;
					}

					// The cell is set to code 1 and its shrink runs in parallel, so the next bomb
					// does not wait for it.
					WheelScroll[i].SetSymbol(WheelScroll[i].ctrlRealSprite[2-j], 1);
					StartCoroutine(setWildScale(i, 2-j));

				}
			}
		}

	}

	/// <summary>
	/// Shrinks the sprite from scale 1.8 to 1.0 in 41 steps of 0.02, 0.008 s apart, then turns the
	/// slot back into cell x + 5 * (2 - y) to show its bomb box.
	/// </summary>
	public System.Collections.IEnumerator setWildScale(int x, int y)
	{
		for (int i = 0; i < 41; i++)
		{
			WheelScroll[x].ctrlRealSprite[y].gameObject.transform.localScale = new Vector3(1.8f-i*0.02f, 1.8f-i*0.02f, 1.0f);
			yield return new WaitForSeconds(0.008f);
		}
		
		BombBox.SetActiveTrue(x + 5*(2-y));
	}
}
