/*
 * Plays a frame sequence that can span several atlases by flattening all their frames into one
 * indexed list. It turns a time offset into a frame, and rotates the sprite toward a target
 * direction. It also runs a one-shot death sequence. The sprite animation component stays
 * disabled, so frames change only through gotoFrame. showShakeDie starts a shake, waits, calls
 * back and fades out, then restores the first frame and full alpha. clear cancels that sequence
 * and restores the same state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// dragon 就是龍王魚龜帝國家族 吞噬精靈.
/// 小龜 id = 124 龍王魚 id = 125 龜帝 id = 126 國王 id = 127 家族 id = 128
/// 精靈 id = 129                           個人圖龜 id = 130 個人圖龍 id = 131
/// </summary>
public class OK2_dragonHnd : MonoBehaviour
{
    //圖片序列圖處理物件:
    public List<UIAtlas> m_vecAtlas;
    /// <summary>
    /// One entry of the flattened frame list: which atlas holds the frame and its index inside that
    /// atlas.
    /// </summary>
    private class FrameInfo
    {
        public UIAtlas  m_atlas;
        public int      m_iIndex;
    }
    
    Transform         m_tf;
    
    private iG_UISpriteAnimation m_ani;
    private UISprite m_spt;

    /// <summary>
    /// 管理UI快與序列號的List
    /// </summary>
    private List<FrameInfo> m_vecFrameAtlas;

    /// <summary>
    /// 動畫幀數
    /// </summary>
    public int frames
    {
        get { return m_vecFrameAtlas.Count; }
    }

    /// <summary>
    /// 魚死亡後動畫
    /// </summary>
    private TweenAlpha m_twAlpha;

    public bool isDieShowing
    {
        get { return m_bDieShowing; }
    }
    private bool      m_bDieShowing;
    private IEnumerator m_waitShake;


    void Awake()
    {
        if (m_vecAtlas.Count == 0)
        {
            Debug.LogError("Please set the dragon's Atlas!");
        }
        //取得動畫腳本元件:
        m_ani = gameObject.GetComponent<iG_UISpriteAnimation>();
        // Disabled so it never advances on its own; gotoFrame picks every frame explicitly.
        m_ani.enabled = false;

        m_spt = m_ani.sprite;

        //將動畫Atlas媽成另張表.並且記錄起來:
        m_vecFrameAtlas = new List<FrameInfo>();

        int iVecLen = m_vecAtlas.Count;
        // Frames are appended in atlas order. With atlases of 10 and 6 frames, global index 12
        // becomes the second atlas, local index 2.
        for (int iidx = 0; iidx < iVecLen; ++iidx)
        {
            //換成當下路:
            m_ani.atlas = m_vecAtlas[iidx];
            m_ani.RebuildSpriteList();

            //手動指定Start, end是因為每次Atlas換掉後會換成整個Atlas上的SpriteList. frames也會隨之改變.
            m_ani.m_iStartIndex = 0;
            m_ani.m_iEndIndex = 0;
          
            //開始記錄:
            int iLen = m_ani.frames;
            for (int idx = 0; idx < iLen; ++idx)
            {
                FrameInfo fi = new FrameInfo();
                fi.m_atlas = m_ani.atlas;
                fi.m_iIndex = idx;
                m_vecFrameAtlas.Add(fi);
            }
        }

        m_tf = transform;
    }

    void Start()
    {
        // This behaviour needs no update loop; its public methods are called from outside.
        this.enabled = false;
    }

    public void init()
    {
    }
    /// <summary>
    ///  清除狀態
    /// </summary>
    public void clear()
    {
        try
        {
            // Wrapped so that a failure to reset the frame still lets alpha, the die flag and the
            // coroutine be reset below.
            gotoFrame(0);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.ToString());
        }
        if (m_twAlpha != null) { m_twAlpha.enabled = false; }
        m_ani.sprite.alpha = 1f;
        m_bDieShowing = false;
        StopCoroutine(m_waitShake);

    }

    public void gotoFrame(int index)
    {
        //如果Atlas存在則開始動作:
        if (m_vecFrameAtlas == null)
        {
            return;
        }
        // Indexes past the end clamp to the last frame, so a late time holds the final pose; an
        // early time holds the first.
        if (index >= m_vecFrameAtlas.Count)
        {
            index = m_vecFrameAtlas.Count - 1;
        }
        if (index < 0)
        {
            index = 0;
        }
        FrameInfo fi = m_vecFrameAtlas[index];

        // The atlas is reassigned only when the requested frame lives in a different atlas than
        // the current one.
        if (m_ani.atlas != fi.m_atlas)
        {
            m_ani.atlas = fi.m_atlas;
        }
        m_ani.ChangeSprite(fi.m_iIndex);
    }

    public void setShowByTime(float appearTime, float nowTime)
    {
        float elapsed = nowTime - appearTime;

        //負責顯示的Sprite
        int frame = (int)(elapsed * m_ani.framesPerSecond);

        gotoFrame(frame);
    }

    /// <summary>
    /// 設定吞噬魚粽到龍 之間的角度
    /// </summary>
    /// <param name="v3Pos"></param>
    /// <param name="v3NextPos"></param>
    public void setRotation(Vector3 v3Pos, Vector3 v3NextPos)
    {
        // m_tf is assigned in Awake. Activating the object runs Awake if it has not run yet.
        if (m_tf == null) { gameObject.SetActive(true); }

        Vector3 localAngles = m_tf.localEulerAngles;

        float x = v3NextPos.x - v3Pos.x;
        float y = v3NextPos.y - v3Pos.y;

        // The larger component of the direction picks the axis. Horizontal moves use z 0 or 180,
        // and vertical moves use z 90 or 270. A 180 flip on x or y, chosen by the signs, then
        // mirrors the sprite. For example dx -5, dy -2 gives z 180, x 180. A tie in magnitude,
        // including a zero vector, takes the vertical branch.
        if (Mathf.Abs(x) > Mathf.Abs(y))
        {

            localAngles.z = (x >= 0 ? 0 : 180);
            localAngles.x = (x >= 0 ? (y <= 0 ? 0 : 180) : (y >= 0 ? 0 : 180));
            localAngles.y = (0);
        }
        else
        {
            localAngles.z = (y >= 0) ? 90 : 270;
            localAngles.y = (y >= 0 ? (x >= 0 ? 0 : 180) : (x <= 0 ? 0 : 180));
            localAngles.x = (0);
        }

        m_tf.localEulerAngles = localAngles;
    }

    public void setPosition(Vector3 v3Pos)
    {
        m_tf.localPosition = v3Pos;
    }
    /// <summary>
    /// 達到動畫結束後無動作時.執行的函式
    /// </summary>
    /// <param name="callback"></param>
    public void showShakeDie(OK2_AllFishMgr.cbFuncHead callback, OK2_winHeadHnd winHead)
    {
        // Ignores repeated calls until the sequence finishes or clear resets the flag.
        if (m_bDieShowing) { return; }

        m_bDieShowing = true;

        // 震動效果
        iG_ShakeEffect.Instance.doShake(8, 10, false, m_tf);

        // Kept in a field so clear can stop this exact coroutine.
        m_waitShake = _waitShake(callback, winHead);
        StartCoroutine(m_waitShake);
    }

    /// <summary>
    /// 搖動結束後執行的初始化化功能
    /// </summary>
    /// <param name="callback"></param>
    /// <returns></returns>
    private IEnumerator _waitShake(OK2_AllFishMgr.cbFuncHead callback, OK2_winHeadHnd winHead)
    {
        // The callback fires only after one second of shaking.
        yield return new WaitForSeconds(1f);

        #region 顯示獲得粽子伏地魔(吞噬魚死掉後顯示車輪戰)
        if (callback != null) { callback(winHead); }
        
        #endregion

        m_twAlpha = TweenAlpha.Begin(gameObject, 0.5f, 0);

        // The wait runs 0.1 s longer than the 0.5 s fade, so the sprite is fully transparent
        // before the reset.
        yield return new WaitForSeconds(0.6f);

        gotoFrame(0);
        m_twAlpha.enabled = false;
        m_ani.sprite.alpha = 1f;
        m_bDieShowing = false;
    }

}
