/*
 * Static helpers over the igamingslib SoundManager singleton. Play sends a clip to PlaySound, or
 * to PlayMusic when isBGM is true, and ignores a null clip. The stop methods forward to the same
 * manager.
 */
using UnityEngine;

namespace DraraLio
{
    class SoundPlayer
    {
        public SoundPlayer()
        {

        }
		
		public static bool m_beInitSoundPlayer  = false;
        
        public static void Play(AudioClip clip , bool isBGM = false)
        {
            if(clip != null)
            {
				if (!isBGM)
				{
                    igamingslib.SoundManager.Instance().PlaySound(clip);
				}
				else
				{
                    igamingslib.SoundManager.Instance().PlayMusic(clip);
				}
            }
        }

        public static void StopSound()
        {
            igamingslib.SoundManager.Instance().StopSound(false);
        }

        public static void StopMusic()
        {
            igamingslib.SoundManager.Instance().RemoveMusic();
        }
    }
}
