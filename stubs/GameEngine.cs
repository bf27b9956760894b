// Stand-in for the company's client shell GameEngine: the app's singleton that plays one-shot UI sounds. It plays
// them through the scene's igamingslib.SoundManager, which names the clip in the log.
using UnityEngine;

public class GameEngine
{
	static readonly GameEngine s_instance = new GameEngine();

	public static GameEngine Instance() { return s_instance; }

	public void PlaySound(AudioClip clip)
	{
		igamingslib.SoundManager.Instance().PlaySound(clip);
	}
}
