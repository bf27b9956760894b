/*
 * Holds one pay-line graphic as a GameObject that starts hidden and is switched by Show through
 * SetActive.
 */
using UnityEngine;

namespace SeasonsGreetings {
    /// <summary>
    /// 線的顯示物件載體，並提供顯示控制方法
    /// </summary>
    public class LineCtrl : MonoBehaviour {
        void Start() {
            Show(false);
        }

        void Update() {
        }

        /// <summary>
        /// 顯示
        /// </summary>
        /// <param name="beShow"></param>
        public void Show(bool beShow) {
            this.gameObject.SetActive(beShow);
        }
    }
}
