/*
 * Plays an Animation together with a set of particle systems as one effect. Play restarts both
 * from the beginning, and only when the animation is idle; Stop rewinds the animation and hides
 * the object.
 */
using UnityEngine;

public class ParticleAnimationEffect : MonoBehaviour {
	public Animation EffectAnimation;
	public ParticleSystem[] EffectParticleSystemList;

	void Start(){
		enabled=false;
	}

	public void Play(){
		if(!EffectAnimation.isPlaying){
			EffectAnimation.Rewind();
			if(!gameObject.activeSelf){
				gameObject.SetActive(true);
			}
			ResetParticle();
			EffectAnimation.Play();
		}
	}

	private void ResetParticle(){
		if((EffectParticleSystemList==null)||(EffectParticleSystemList.Length==0))
			return ;

		for (int i=0;i<EffectParticleSystemList.Length;i++) {
			ParticleSystem ps =EffectParticleSystemList[i];
			// Stopping and clearing the system and its children before setting its time to zero
			// makes each system start empty.
			ps.Stop(true);
			ps.Clear(true);
			ps.time=0;
			ps.Play(true);
		}
	}

	public void Stop(){
		EffectAnimation.Stop();
		EffectAnimation.Rewind();
		gameObject.SetActive(false);
	}
}
