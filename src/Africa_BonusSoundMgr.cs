/*
 * Maps the bonus stage's integer sound keys to AudioSource entries set in the inspector, and plays
 * their clips through igamingslib.SoundManager on either its sound channel or its music channel.
 * The constructor fixes the key order. Awake pairs that order with m_vecSnd by position, filling
 * the dictionary that the play, stop and lookup methods read. A static Instance points at the live
 * component from Awake until OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class Africa_BonusSoundMgr : MonoBehaviour
{
	//起始按鈕按下的click聲音
	public const int BONUS_START_TAKE_BTN  = 0;
	//動物地面有障礙物音效
	public const int BONUS_LEAF = 1;
	//BGM2 Band
	public const int BONUS_BGM2 = 2;
	//BGM1 3(背景音樂)
	public const int BONUS_BGM1_3 = 3;
	//BGM4 
	public const int BONUS_BGM4 = 4;
	//BGM5 Band
	public const int BONUS_BGM5 = 5;
	//BGM6 Band
	public const int BONUS_BGM6 = 6;
	//BGM7 Band
	public const int BONUS_BGM7 = 7;
	//BGM8 Band
	public const int BONUS_BGM8 = 8;
	//BGM9 Band
	public const int BONUS_BGM9 = 9;
	//BGM10 Band
	public const int BONUS_BGM10 = 10;
	//以下SYMBOL音效 語音
	//symbol第一高拿樹
	public const int SYMBOL_TREE =11;
	//symbol第二高獅子
	public const int SYMBOL_LION = 12;
	//symbol第三高象
	public const int SYMBOL_ELEPHANT = 13;
	//symbol第四高犀牛
	public const int SYMBOL_RHINOCEROS = 14;
	//symbol第五高撒
	public const int SYMBOL_ZEBRA  = 15;
	//symbol第六高鴕鳥	
	public const int SYMBOL_OSTRICH = 16;
	//symbol第七高相機
	public const int SYMBOL_CAMERA = 17;
	//symbol第八高車
	public const int SYMBOL_CAR = 18;
	//照片閃的音效
	public const int PHOTO_SHINE = 19;
	//您贏了語音	
	public const int YOU_WIN = 20;

	public static Africa_BonusSoundMgr Instance = null;

	public List<AudioSource> m_vecSnd;
	/// <summary>
	/// Holds the keys in the same order as the constants, 0 to 20, so m_vecSnd[i] is the sound for
	/// key i.
	/// </summary>
	private List<int> m_vecKey;

	private Dictionary<int,AudioSource> m_dicSnd;

	public Africa_BonusSoundMgr(){
		List<int> vecKey = new List<int>();
		vecKey.Add( BONUS_START_TAKE_BTN);
		vecKey.Add( BONUS_LEAF);
		vecKey.Add( BONUS_BGM2);
		vecKey.Add( BONUS_BGM1_3);
		vecKey.Add( BONUS_BGM4);
		vecKey.Add( BONUS_BGM5);
		vecKey.Add( BONUS_BGM6);
		vecKey.Add( BONUS_BGM7);
		vecKey.Add( BONUS_BGM8);
		vecKey.Add( BONUS_BGM9);
		vecKey.Add( BONUS_BGM10);
		vecKey.Add( SYMBOL_TREE);
		vecKey.Add( SYMBOL_LION);
		vecKey.Add( SYMBOL_ELEPHANT);
		vecKey.Add( SYMBOL_RHINOCEROS);
		vecKey.Add( SYMBOL_ZEBRA );
		vecKey.Add( SYMBOL_OSTRICH);
		vecKey.Add( SYMBOL_CAMERA);
		vecKey.Add( SYMBOL_CAR);
		vecKey.Add( PHOTO_SHINE);
		vecKey.Add( YOU_WIN);	

		m_vecKey = vecKey;
	}

	void Awake()
	{
		Instance = this;
		m_dicSnd = new Dictionary<int, AudioSource>();
		// m_vecSnd may hold at most 21 entries, one per key. A null entry is logged and its key is
		// left out, so getSound returns null for it and Play only warns.
		for( int i=0, nLen = m_vecSnd.Count ; i < nLen ; ++i )
		{
			if( m_vecSnd[i] != null )
			{
				m_dicSnd.Add( m_vecKey[i] , m_vecSnd[i] );				
			}else{
				Debug.LogError("Bonus音樂音效 index = " + i + " 是null喔!!");
			}
		}
	}
	// Use this for initialization
	void Start () {
		// Nothing runs per frame, so the component is disabled; its public methods can still be
		// called.
		enabled = false;
	}
	
	void OnDestroy()
	{
		Instance = null;
	}

	public void StopAll()
	{
		// Stops sounds and removes music on the shared SoundManager, and does nothing if that
		// manager does not exist.
		if( igamingslib.SoundManager.Instance() != null )
		{
			igamingslib.SoundManager.Instance().StopSound(false);
			igamingslib.SoundManager.Instance().RemoveMusic();
		}
	}

	public AudioSource getSound( int key )
	{
		if( m_dicSnd.ContainsKey(key) )
			return m_dicSnd[key];
		else
			return null;
	}

	public void Play(int key)
	{
		if(m_dicSnd.ContainsKey(key))
			igamingslib.SoundManager.Instance().PlaySound(m_dicSnd[key].clip);
		else
			DebugConsole.LogWarning("沒有找到 key = " + key + "的這個音效喔!");
	}

	/// <summary>
	/// Unlike Play, this method does not check the key first, so the key must be one registered in
	/// Awake. isBGM picks the music channel, and the given volume is set on the chosen channel
	/// before the clip plays; for example, the photo shine uses 0.8 on the sound channel.
	/// </summary>
	public void PlayChkLoop(int key , bool isBGM = false , float volume = 0.5f)
	{
		if(!isBGM){
			igamingslib.SoundManager.Instance().SetSoundVolume(volume);
			igamingslib.SoundManager.Instance().PlaySound(m_dicSnd[key].clip);
		}
		else{
			igamingslib.SoundManager.Instance().SetMusicVolume(volume);
			igamingslib.SoundManager.Instance().PlayMusic(m_dicSnd[key].clip);
		}
	}

	public void PlayDelay(int key, float delayTime)
	{
		if(m_dicSnd.ContainsKey(key))
			igamingslib.SoundManager.Instance().PlaySound(m_dicSnd[key].clip);
		else
			DebugConsole.LogWarning("沒有找到 key = " + key + "的這個音效喔!");
	}

	public void Stop(int key)
	{
		if(m_dicSnd.ContainsKey(key))
			m_dicSnd[key].Stop();
	}
	
	public void PlayMusic(int key)
	{
		// Music started here always uses volume 0.3, and the volume is set even when the key is
		// missing.
		igamingslib.SoundManager.Instance().SetMusicVolume(0.3f);
		if(m_dicSnd.ContainsKey(key))
			igamingslib.SoundManager.Instance().PlayMusic(m_dicSnd[key].clip);
		else
			DebugConsole.LogWarning("沒有找到 key = " + key + "的這個音效喔!");
	}
}
