using UnityEngine;

/// <summary>
/// Jitters this transform by a random offset that decays each frame until it is negligible.
/// </summary>
public class Laura_Shake : MonoBehaviour {

	public bool ShakeSwitch = false;
	Vector3 temp;
	float Shake = 20f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (ShakeSwitch)
		{
			temp.x = Random.Range(0, Shake * 2) - Shake;
			temp.y = Random.Range(0, Shake * 2) - Shake;

			this.transform.localPosition = temp;

			// Amplitude shrinks by 1/1.05 per frame; from 20 it drops below 0.05 after about 123
			// frames.
			Shake /= 1.05f;

			if (Shake < 0.05f)
			{
				// Resets amplitude so the next ShakeSwitch starts at full strength.
				Shake = 20f;
				ShakeSwitch = false;
			}
		}
	}
}
