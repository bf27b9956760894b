/*
 * Exposes the clips through a static instance that Awake sets, so code reading Sound.instance
 * before this object wakes finds null.
 */
using UnityEngine;

namespace DraraLio
{
	/// <summary>
	/// The game's sound clips, set in the scene.
	/// </summary>
	public class Sound : MonoBehaviour
	{
		/// <summary>
		/// Points at the Sound that woke last; a second Sound object in the scene would replace the
		/// first.
		/// </summary>
		public static Sound instance;

		public AudioClip SD_04GetF_01;
		public AudioClip SD_04GetS_01;
		public AudioClip SD_09Line_01;
		public AudioClip SD_09Line_1_01;
		public AudioClip SD_09Line_2_01;
		public AudioClip SD_09Line_3_01;
		public AudioClip SD_09Line_4_01;
		public AudioClip SD_09Line_5_01;
		public AudioClip SD_09Line_6_01;
		public AudioClip SD_09Line_7_01;
		public AudioClip SD_09Line_END_01;
		public AudioClip SD_14WINj_01;
		public AudioClip SD_15FEATURE_01;
		public AudioClip SD_16Free_01;
		public AudioClip SD_17Bonus_01;
		public AudioClip SD_46Start_01;
		public AudioClip SD_Bell_Sample2_01;
		public AudioClip SD_x001_07Wheel3_01;
		public AudioClip SD_x001_08Stop8_1_01;
		public AudioClip SD_x001_09Line_S2_01;

		private void Awake()
		{
			instance = this;
		}
	}
}
