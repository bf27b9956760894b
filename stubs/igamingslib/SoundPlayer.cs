// Stand-in for the company's igamingslib.SoundPlayer: plays clips on numbered channels (the engine's silent
// AudioSources, one per channel on a "SoundPlayer" object) and stops a clip wherever it plays. Each clip it starts
// is logged as "Sound <clip>".
using System.Collections.Generic;
using UnityEngine;

namespace igamingslib
{
	public static class SoundPlayer
	{
		private static GameObject s_host;
		private static readonly Dictionary<int, AudioSource> s_channels = new Dictionary<int, AudioSource>();

		public static void PlaySound(int channel, AudioClip clip, float volume, bool loop)
		{
			Debug.Log("Sound " + clip.name);
			AudioSource source = Channel(channel);
			source.clip = clip;
			source.volume = volume;
			source.loop = loop;
			source.Play();
		}

		public static void Stop(AudioClip clip)
		{
			if (s_host == null) return;
			foreach (AudioSource source in s_channels.Values)
				if (source.clip == clip) source.Stop();
		}

		/// <summary>The channel's source, made on first use (anew after the scene is cleared).</summary>
		private static AudioSource Channel(int channel)
		{
			if (s_host == null)
			{
				s_host = new GameObject("SoundPlayer");
				s_channels.Clear();
			}
			AudioSource source;
			if (!s_channels.TryGetValue(channel, out source))
				s_channels[channel] = source = s_host.AddComponent<AudioSource>();
			return source;
		}
	}
}
