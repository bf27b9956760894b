/*
 * Audio clips filled in from the scene, reached by other code through one static instance that a
 * Sound object sets on itself when Unity wakes it.
 */
using UnityEngine;

namespace SeasonsGreetings {
    /// <summary>
    /// The game's sound clips, set in the scene.
    /// </summary>
    class Sound : MonoBehaviour {
        /// <summary>
        /// Stays null until a Sound's Awake has run; with more than one Sound, the last one woken
        /// wins.
        /// </summary>
        public static Sound instance;

        public AudioClip SD_31Select;
        public AudioClip SD_b1;
        public AudioClip SD_b2;
        public AudioClip SD_b3;
        public AudioClip SD_b4;
        public AudioClip SD_b5;
        public AudioClip SD_21Line;
        public AudioClip SD_22Win;
        public AudioClip SD_12Line1;
        public AudioClip SD_13Line2;
        public AudioClip SD_14Line3;
        public AudioClip SD_15Line4;
        public AudioClip SD_16Line5;
        public AudioClip SD_17Line61;
        public AudioClip SD_17Line62;
        public AudioClip SD_18Line7;
        public AudioClip SD_23SSmall;
        public AudioClip SD_23Small;

        void Awake() {
            instance = this;
        }
    }
}
