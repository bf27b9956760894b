/*
 * Drives one pay-line bulb made of a left and a right sprite, which always show the same frame.
 * Start takes the bulb's number from the GameObject name, builds the three frame names from it and
 * shows the normal frame. SetNormal, SetLight and SetDark each cancel any flashing before swapping
 * both sprites. Flash registers _OnFlash on the shared Call timer, which toggles the bulb between
 * its light and dark frames. _ReleaseFlash is the way out of flashing, and Show(false) and
 * OnDestroy also call it, so a hidden or destroyed bulb keeps no timer running.
 */
using DraraLio;
using UnityEngine;

namespace SeasonsGreetings {
    /// <summary>
    /// 線賠燈
    /// </summary>
    public class BulbCtl : MonoBehaviour {
        const int STATE_NORMAL = 1;
        const int STATE_LIGHT = 2;
        const int STATE_DARK = 3;
        const int STATE_FLASH = 4;

        const int FRAME_NORMAL = 1;
        const int FRAME_LIGHT = 2;
        const int FRAME_DARK = 3;

        /// <summary>
        /// Both sprites are found under the Left and Right children in Start, and every setter
        /// writes the same frame name to both.
        /// </summary>
        UISprite m_leftBulb;
        UISprite m_rightBulb;
        /// <summary>
        /// Parsed from the GameObject name with "Bulb" removed: an object named Bulb7 gives 7 and
        /// the frames number_7_0, number_7_1 and number_7_2. If anything non-numeric is left after
        /// the removal, Convert.ToInt32 throws in Start.
        /// </summary>
        int m_id = -1;
        System.Collections.Generic.Dictionary<int, string> m_framesName;
        /// <summary>
        /// Gate read by _OnFlash. It is cleared together with removing the timer, so a tick that is
        /// already queued does nothing.
        /// </summary>
        bool m_beFlash;

        void Start() {
            string removeBulbWord = this.gameObject.name.Replace("Bulb", string.Empty);
            m_id = System.Convert.ToInt32(removeBulbWord);

            m_framesName = new System.Collections.Generic.Dictionary<int, string>();
            // Suffix 0 is the normal frame, 1 the dark frame and 2 the light frame, which is not
            // the order of the FRAME_ constants.
            m_framesName.Add(FRAME_NORMAL, string.Format("number_{0}_0", m_id));
            m_framesName.Add(FRAME_DARK, string.Format("number_{0}_1", m_id));
            m_framesName.Add(FRAME_LIGHT, string.Format("number_{0}_2", m_id));

            m_leftBulb = this.transform.FindChild("Left").GetComponentInChildren<UISprite>();
            m_rightBulb = this.transform.FindChild("Right").GetComponentInChildren<UISprite>();

            // Start ends in SetNormal, so the bulb shows frame 0 and has no flash running from its
            // first frame.
            SetNormal();
        }

        void Update() {
        }

        void OnDestroy() {
            // The flash timer lives on the shared Call, so it goes with the bulb.
            _ReleaseFlash();
        }

        /// <summary>
        /// 顯示
        /// </summary>
        /// <param name="beShow"></param>
        public void Show(bool beShow) {
            this.gameObject.SetActive(beShow);

            // Hiding stops the flash, while showing leaves any flash as it is.
            if (!beShow) {
                _ReleaseFlash();
            }
        }

        /// <summary>
        /// 設定普通狀態表現
        /// </summary>
        public void SetNormal() {
            _ReleaseFlash();

            // Setting a steady frame also reactivates the bulb, which undoes an earlier
            // Show(false).
            Show(true);
            var frameName = m_framesName[FRAME_NORMAL];
            m_rightBulb.spriteName = frameName;
            m_leftBulb.spriteName = frameName;
        }

        /// <summary>
        /// 設定亮燈狀態表現
        /// </summary>
        public void SetLight() {
            _ReleaseFlash();

            Show(true);
            var frameName = m_framesName[FRAME_LIGHT];
            m_rightBulb.spriteName = frameName;
            m_leftBulb.spriteName = frameName;
        }

        /// <summary>
        /// 設定暗燈狀態表現
        /// </summary>
        public void SetDark() {
            _ReleaseFlash();

            Show(true);
            var frameName = m_framesName[FRAME_DARK];
            m_rightBulb.spriteName = frameName;
            m_leftBulb.spriteName = frameName;
        }

        /// <summary>
        /// 閃爍
        /// </summary>
        public void Flash() {
            m_beFlash = true;
            // Removing the callback before adding it keeps a repeated Flash call from registering
            // _OnFlash twice. The 200 sits in the argument that LinePatternModel fills with its
            // interval in ms.
            Call.instance.Remove(_OnFlash);
            Call.instance.AddTimeUpdate(_OnFlash, 0, 200, null);

            // The light frame shows at once, so the first tick switches the bulb to dark.
            var frameName = m_framesName[FRAME_LIGHT];
            m_rightBulb.spriteName = frameName;
            m_leftBulb.spriteName = frameName;
        }
        void _OnFlash(ICallItem item) {
            if (!m_beFlash) {
                return;
            }

            // Only the left sprite is compared. Any frame that is not light, including normal,
            // goes to light.
            if (m_leftBulb.spriteName == m_framesName[FRAME_LIGHT]) {
                var frameName = m_framesName[FRAME_DARK];
                m_rightBulb.spriteName = frameName;
                m_leftBulb.spriteName = frameName;
            } else {
                var frameName = m_framesName[FRAME_LIGHT];
                m_rightBulb.spriteName = frameName;
                m_leftBulb.spriteName = frameName;
            }
        }
        void _ReleaseFlash() { 
            m_beFlash = false;
            Call.instance.Remove(_OnFlash);
        }
    }
}
