// Stand-in for the company's client shell GameEngine: the app's singleton that plays one-shot UI sounds.
// It makes itself on first use and plays on the engine's silent AudioSource, naming the clip in the log.
using UnityEngine;

public class GameEngine : MonoBehaviour
{
	static GameEngine s_instance;

	public static GameEngine Instance()
	{
		if (s_instance == null)
		{
			var go = new GameObject("GameEngine");
			DontDestroyOnLoad(go);
			go.AddComponent<AudioSource>();
			s_instance = go.AddComponent<GameEngine>();
		}
		return s_instance;
	}

	public void PlaySound(AudioClip clip)
	{
		var source = GetComponent<AudioSource>();
		source.clip = clip;
		source.Play();
		Debug.Log("GameEngine: sound " + clip.name);
	}
}
