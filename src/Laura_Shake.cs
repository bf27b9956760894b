using UnityEngine;

/// <summary>
/// Jitters this transform by a random offset that decays each frame until it is negligible.
/// </summary>
public class Laura_Shake : MonoBehaviour {

	public bool ShakeSwitch = false;
	Vector3 offset;
	float amplitude = 20f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (ShakeSwitch)
		{
			offset.x = Random.Range(0, amplitude * 2) - amplitude;
			offset.y = Random.Range(0, amplitude * 2) - amplitude;

			this.transform.localPosition = offset;

			// Amplitude shrinks by 1/1.05 per frame; from 20 it drops below 0.05 after about 123
			// frames.
			amplitude /= 1.05f;

			if (amplitude < 0.05f)
			{
				// Resets amplitude so the next ShakeSwitch starts at full strength.
				amplitude = 20f;
				ShakeSwitch = false;
			}
		}
	}
}
