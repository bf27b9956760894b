// Stand-in for the company's igamingslib.SoundManager: the shared audio player (a scene-wide singleton). It plays
// clips on the engine's silent AudioSources: one music channel, one sound channel and numbered "order" channels.
// Each clip it starts is logged as "Sound <clip>".
using System.Collections.Generic;
using UnityEngine;

namespace igamingslib
{
	public enum enSound_Order { Order_01 = 1, Order_02, Order_03, Order_04, Order_05, Order_06 }

	public class SoundManager : MonoBehaviour
	{
		private static SoundManager s_instance;
		public static SoundManager Instance() { return s_instance; }

		private AudioSource m_music;
		private AudioSource m_sound;
		private readonly Dictionary<int, AudioSource> m_orders = new Dictionary<int, AudioSource>();
		private float m_fMusicVolume = 1f;
		private float m_fSoundVolume = 1f;

		void Awake()
		{
			s_instance = this;
			m_music = Source("musicAudioSource");
			m_sound = Source("soundAudioSource");
			m_music.loop = true;
		}

		void OnDestroy()
		{
			if (s_instance == this) s_instance = null;
		}

		// The child source of that name, made if the scene has none.
		private AudioSource Source(string name)
		{
			Transform child = transform.Find(name);
			if (child == null)
			{
				child = new GameObject(name).transform;
				child.parent = transform;
			}
			AudioSource source = child.GetComponent<AudioSource>();
			return source != null ? source : child.gameObject.AddComponent<AudioSource>();
		}

		public void PlayMusic(AudioClip clip)
		{
			Debug.Log("Sound " + clip.name);
			m_music.clip = clip;
			m_music.volume = m_fMusicVolume;
			m_music.Play();
		}

		public void RemoveMusic()
		{
			m_music.Stop();
			m_music.clip = null;
		}

		public void PlaySound(AudioClip clip)
		{
			Debug.Log("Sound " + clip.name);
			m_sound.clip = clip;
			m_sound.volume = m_fSoundVolume;
			m_sound.Play();
		}

		/// <summary>Stops the sound channel, and the order channels too when asked.</summary>
		public void StopSound(bool stopOrders)
		{
			m_sound.Stop();
			if (stopOrders)
				foreach (AudioSource source in m_orders.Values) source.Stop();
		}

		/// <summary>Plays on the numbered channel, its volume the sound volume plus the offset.</summary>
		public void PlaySoundByOrder(int order, AudioClip clip, float volOffset, bool loop = false)
		{
			AudioSource source;
			if (!m_orders.TryGetValue(order, out source))
				m_orders[order] = source = Source("orderAudioSource" + order);
			Debug.Log("Sound " + clip.name);
			source.clip = clip;
			source.loop = loop;
			source.volume = Mathf.Clamp01(m_fSoundVolume + volOffset);
			source.Play();
		}

		public void PlaySoundByOrder(enSound_Order order, AudioClip clip, float volOffset, bool loop = false)
		{
			PlaySoundByOrder((int)order, clip, volOffset, loop);
		}

		public void StopSoundbyOrder(int order)
		{
			AudioSource source;
			if (m_orders.TryGetValue(order, out source)) source.Stop();
		}

		public void SetMusicVolume(float volume)
		{
			m_fMusicVolume = m_music.volume = volume;
		}

		public void SetSoundVolume(float volume)
		{
			m_fSoundVolume = m_sound.volume = volume;
		}
	}
}
