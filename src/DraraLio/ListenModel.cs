/*
 * Tracks bonus symbols as reel cells report their stops, and drives the anticipation frames and
 * sounds for one spin. Each OnReelStoped call reads the spin result for that cell and advances
 * m_state. A bonus in column 0, then one in column 2, then the report for cell 3 start listening,
 * and a bonus in column 4 completes it. Reset or Release must run between spins, since after
 * Release every report is ignored until Reset.
 */
namespace DraraLio
{
	using UnityEngine;

	using igamingslib;

	public class ListenModel : MonoBehaviour
	{
		/// <summary>
		/// Starts at READY so the first spin can be tracked without a Reset; STATE_NONE and the
		/// success and release states take no action on a report.
		/// </summary>
		int m_state = STATE_READY;
		public const int STATE_NONE = 0;
		public const int STATE_READY = 1;
		public const int STATE_HIT_1 = 2;
		public const int STATE_HIT_2 = 3;
		public const int STATE_LISTENING = 4;
		public const int STATE_LISTEN_SUCCESSED = 5;
		public const int STATE_RELEASE = 6;
		public const int STATE_FAILED = 7;

		[SerializeField]private ListenFrame[] m_frames;

		private void Start()
		{
		}
		public int state
		{
			get{return m_state;}
		}
		public void Reset()
		{
			m_state = STATE_READY;
			foreach(ListenFrame it in m_frames)
			{
				it.Show(false);
			}
			m_hitCounter = 0;
			m_stopCounts = 0;
		}
		private int m_hitCounter = 0;
		public void Release()
		{
			if(m_state != STATE_LISTEN_SUCCESSED)
			{
				//聽牌失敗停止音效撥放
				igamingslib.SoundPlayer.Stop(Sound.instance.SD_x001_07Wheel3_01);
			}
			m_stopCounts = 0;
			m_state = STATE_RELEASE;
			SoundPlayer.StopSound();
			foreach(ListenFrame it in m_frames)
			{
				it.Show(false);
			}
			m_hitCounter = 0;
		}
		/// <summary>
		/// Reels reported since the last Reset or Release; reaching 15 means every reel of a three-row board
		/// has stopped.
		/// </summary>
		private int m_stopCounts = 0;
		/// <summary>
		/// Cell ids run row by row across five columns, so id%5 is the column: id 7 is column 2 and
		/// id 10 is column 0. m_frames is indexed by cell id, so it needs an entry for every id
		/// that can land a bonus.
		/// </summary>
		public void OnReelStoped(int id)
		{
			if(m_state == STATE_RELEASE)
			{
				return ;
			}
			m_stopCounts ++;
			int sym = MG_GameApp.instance.m_cmdMainSpinAck.m_resultSymbols[id];
			bool hit = sym == (int)spin.GetWin.eSymbolId.BONUS;
			int column = id%5;
			switch(m_state)
			{
				case STATE_NONE:
				{
				}
				break;
				case STATE_READY:
				{
					if(hit == true && column == 0)
					{
						m_state = STATE_HIT_1;
						m_frames[id].Show(true);
						m_frames[id].Play1();
						m_hitCounter ++;
						SoundPlayer.Play(Sound.instance.SD_x001_08Stop8_1_01);
					}
				}
				break;
				case STATE_HIT_1:
				{
					// The column check comes before the hit check, so any cell in column 3 or 4,
					// bonus or not, ends the chance when no second bonus has come in column 2.
					if(column >= 3)
					{
						foreach(ListenFrame it in m_frames)
						{
							it.Stop();
							it.Show(false);
						}
						m_state = STATE_FAILED;
					}
					else if(hit == true && column == 2)
					{
						m_state = STATE_HIT_2;
						m_frames[id].Show(true);
						m_frames[id].Play1();
						m_hitCounter ++;
						SoundPlayer.Play(Sound.instance.SD_x001_08Stop8_1_01);
					}
				}
				break;
				case STATE_HIT_2:
				{
					// Only cell 3 moves on, and it does so whatever symbol it holds; frame 4
					// carries the listening animation while the later cells land.
					if(id == 3)
					{
						m_state = STATE_LISTENING;
						m_frames[4].Show(true);
						m_frames[4].Play2();
						//聽牌音效
						igamingslib.SoundPlayer.PlaySound(0,Sound.instance.SD_x001_07Wheel3_01,1f,true);
					}	
				}
				break;
				case STATE_LISTENING:
				{
					if(hit == false)
					{
						// A non-bonus cell fails the listen only once all stops are counted, so a
						// later bonus in column 4 can still succeed; bonuses in other columns
						// change nothing.
						if(m_stopCounts >= 15)
						{
							foreach(ListenFrame it in m_frames)
							{
								it.Stop();
								it.Show(false);
							}
							//聽牌失敗停止音效撥放
							igamingslib.SoundPlayer.Stop(Sound.instance.SD_x001_07Wheel3_01);
							m_state = STATE_FAILED;
						}
					}
					else if(column == 4)
					{
						m_state = STATE_LISTEN_SUCCESSED;
						m_frames[id].Show(true);
						m_frames[id].Play1();
						m_hitCounter ++;
						//聽牌音效停止播放
						igamingslib.SoundPlayer.Stop(Sound.instance.SD_x001_07Wheel3_01);
						//示範贏錢線音效
						SoundPlayer.Play(Sound.instance.SD_x001_09Line_S2_01);
						m_frames[4].Play3();
					}
				}
				break;
				case STATE_LISTEN_SUCCESSED:
				{
					
				}
				break;
				case STATE_RELEASE:
				{
					
				}
				break;
			}
		}
	}
}
