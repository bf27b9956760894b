using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The OceanKing2 sounds: the music on one source, a named channel on a source of its own, and each free sound
/// on an idle source (one more is added when all are busy), so that sounds overlap.
/// </summary>
public class OK2_SoundMgr : MonoBehaviour
{
	public AudioClip SE_SCORE_ROLLING;
	public AudioClip SE_COIN_JUMP_2;
	public AudioClip SE_COIN_JUMP_3;
	public AudioClip SE_RESULT_1;
	public AudioClip SE_RESULT_2;
	public AudioClip SE_RESULT_3;
	public AudioClip SE_RESULT_4;
	public AudioClip SE_BOMB_TITLE;
	public AudioClip SE_DRILL_TITLE;
	public AudioClip SE_ELEC_TITLE;
	public AudioClip SE_WIND_TITLE;
	public AudioClip SE_CHAIN_TITLE;
	public AudioClip SE_WHALE_CATCH;

	private AudioSource m_srcMusic;
	private Dictionary<OK4_SoundOrder, AudioSource> m_dicOrder = new Dictionary<OK4_SoundOrder, AudioSource>();
	private List<AudioSource> m_vecSound = new List<AudioSource>();

	void Awake()
	{
		m_srcMusic = gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// A volume below 0 keeps the source's volume.
	/// </summary>
	public void Play(AudioClip clip, bool isBGM, float volume, OK4_SoundOrder order, float volumeOffset, bool loop)
	{
		if (clip == null)
			return;
		AudioSource src = isBGM ? m_srcMusic : order == OK4_SoundOrder.none ? _idleSource() : _orderSource(order);
		src.clip = clip;
		src.loop = loop;
		if (volume >= 0)
			src.volume = volume + volumeOffset;
		src.Play();
	}

	public void StopSoundByOrder(OK4_SoundOrder order)
	{
		AudioSource src;
		if (m_dicOrder.TryGetValue(order, out src))
			src.Stop();
	}

	private AudioSource _orderSource(OK4_SoundOrder order)
	{
		if (!m_dicOrder.ContainsKey(order))
			m_dicOrder[order] = gameObject.AddComponent<AudioSource>();
		return m_dicOrder[order];
	}

	private AudioSource _idleSource()
	{
		AudioSource src = m_vecSound.Find(s => !s.isPlaying);
		if (src == null)
		{
			src = gameObject.AddComponent<AudioSource>();
			m_vecSound.Add(src);
		}
		return src;
	}
}
