/*
 * Drives a bomb-crab fish that turns into a repeating bomb launcher instead of disappearing when
 * it dies. Die shows the range circle, enlarges the fish and arms a 120-second self-explosion. On
 * the first shootBomb the fish tweens to the origin; on later ones the circle tweens to the target
 * point. When either tween finishes, a 2-second delay leads to _CallSendBlastREQ, which reports
 * the bullet id once; a 10-second fallback leads there too. doExplo plays the blast effect and, on
 * the last blast, hands clean-up to setCanClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using ProjectSea;

/// <summary>
/// 炸彈蟹魚.
/// </summary>
public class OK2_fishBombHnd : OK2_fishHnd
{
    //爆炸後上下左右四點位置列表:
    public List<Vector3> m_vecBombPos;
    //transform動畫器:
    public TweenPosition     m_twFishPos;    //炸彈蟹初始在射手位置, 經過此動畫到炸彈蟹死亡位置
    public TweenPosition     m_twBombCirclePos;  //炸彈位置(炸彈範圍也會跟著動)
    public TweenScale m_twBombCircleScale;    //炸彈掉落大小: 由無動漸漸變大變小
    public TweenRotation m_twBombRotate;       //炸彈螃蟹旋轉
    public OK2_bombCircle    m_BombCircle;
    //炸彈爆炸次數:
    public UILabel  m_txtBombNum;
    //爆炸範圍(?):
    public UISprite  m_sptRange;
    //爆炸特效:
    public iG_UISpriteAnimation   m_aniEfft;
    
    public readonly int DEF_EXPLO_R = 350;
    /// <summary>
    /// The barrel id is appended, so BarrelID 3 gives the sprite name "bullet_bomb_area_03".
    /// </summary>
    private readonly string DEF_BOMB_RANGE_NAME_PREFIX = "bullet_bomb_area_0";

    //ref values:
    private int         m_iBulletID;
    private GameObject  m_goBombCircle;
    private Transform   m_tfAniEfft;

    /// <summary>
    /// Counts accepted shots since Die. Die resets it, each successful shootBomb raises it, and it
    /// drives ShootToPos and BombTimes.
    /// </summary>
    private int         m_iBombPosIdx;

    //Event-delegate
    private EventDelegate m_edFishMoveOK;
    private EventDelegate m_edShowScale;

    private cbFuncShoot m_ShootCB;

    protected override void Awake()
    {
        base.Awake();//call parent-Awake

        //防呆:
        if (m_atlas_toBig == null) { Debug.LogError("m_atlas_toBig is null"); }
        if (m_atlas_get == null) { Debug.LogError("m_atlas_get is null"); }
        // At least five preset target positions are expected.
        if (m_vecBombPos.Count < 5) { Debug.LogError("bomb explode position setting err!"); }
        if (m_twFishPos == null) { Debug.LogError("m_twFishPos is null"); }
        if (m_twBombCirclePos == null) { Debug.LogError("m_twBombCirclePos is null"); }
        if (m_twBombCircleScale == null) { Debug.LogError("m_twBombCircleScale is null"); }
        if (m_twBombRotate == null) { Debug.LogError("m_twBombRotate is null"); }
        if (m_BombCircle == null) { Debug.LogError("m_BombCircle is null"); }
        if (m_txtBombNum == null) { Debug.LogError("m_txtBombNum is null"); }
        if (m_sptRange == null) { Debug.LogError("m_sptRange is null"); }

        //ref components:
        m_goBombCircle = m_BombCircle.gameObject;
        m_tfAniEfft = m_aniEfft.transform;

        //add EventDelegate:
        m_edFishMoveOK = new EventDelegate(_onFishMoveOK);
        // When the fish finishes moving to the origin, the delay before the blast request starts.
        // When the circle finishes moving, _onChgSit shows the range again first.
        m_twFishPos.SetOnFinished(m_edFishMoveOK);

        m_edShowScale = new EventDelegate(_onChgSit);
        m_twBombCirclePos.SetOnFinished(m_edShowScale);
    }

    public override void init(int iMainScriptID, int FishKind, bool bDontDel)
    {
        // Cancels a self-explosion still pending from a previous life before the fish is reused.
        CancelInvoke("_ExploSelf");

        m_twBombCirclePos.from = Vector3.zero;
        m_twBombCirclePos.value = Vector3.zero;
        m_twBombCirclePos.ResetToBeginning();
        m_AniScript.sprite.enabled = true;
        m_twBombRotate.gameObject.SetActive(false);
        m_goBombCircle.SetActive(false);

        m_txtBombNum.text = "1";
        
        m_aniEfft.enabled = false;
        m_aniEfft.gameObject.SetActive(false);

        base.init(iMainScriptID, FishKind, bDontDel);
    }
    /// <summary>
    /// force dieing function
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="dieRightNow"></param>
    public override void Die(cbFunc callback = null, bool dieRightNow = false)
    {
        // The life flag makes a second Die call a no-op.
        if (!m_bLife) { return; }

        m_bLife = false;

        m_AniScript.sprite.depth = DEF_FISH_DIE_DEPTH;

        m_iBombPosIdx = 0;

        m_tf.localEulerAngles = Vector3.zero;

        m_sptRange.spriteName = DEF_BOMB_RANGE_NAME_PREFIX + m_scoreInfo.BarrelID;
        m_BombCircle.showScale();

        m_goBombCircle.SetActive(true);
        m_txtBombNum.text = "1";

        // _bigToBeGotten is handed to _ToBig; it hides the fish sprite and shows the spinning crab
        // in its place.
        _ToBig(_bigToBeGotten);

        //防呆 120秒後自動爆炸
        Invoke("_ExploSelf", 120f);
    }
    /// <summary>
    /// 自己停留超過指定秒數自己爆炸，防呆
    /// </summary>
    private void _ExploSelf()
    {
        doExplo(true);
    }

    /// <summary>
    /// 發射炸彈 (執行動畫)
    /// </summary>
    /// <param name="toX">要炸的位置的X</param>
    /// <param name="toY">要炸的位置的Y</param>
    /// <param name="callback">爆炸時執行</param>
    public bool shootBomb(int toX, int toY, int bulletID,int bombTimes, cbFuncShoot callback)
    {
        // A bullet id equal to the last accepted one is refused, and false is returned.
        if (m_iBulletID == bulletID) { return false; }

        DebugConsole.LogWarning("shootBomb BulletID = " + bulletID);

        m_iBulletID = bulletID;
        m_ShootCB = callback;

        // Restarted on every accepted shot, so the request is sent after 10 s even if the tween
        // chain never finishes.
        CancelInvoke("_CallSendBlastREQ");
        Invoke("_CallSendBlastREQ", 10f);

        // The first shot moves the fish itself from where it is to the origin. Later shots move
        // only the circle to (toX, toY); the label then shows the next count, so bombTimes 2 shows
        // "3".
        if (bombTimes == 0)
        {
            m_tfAniEfft.localPosition = Vector3.zero;

            m_twFishPos.from = m_tf.localPosition;
            m_twFishPos.value = m_tf.localPosition;
            m_twFishPos.ResetToBeginning();
            m_twFishPos.to = Vector3.zero;
            m_twFishPos.enabled = true;

            m_txtBombNum.text = (bombTimes + 1) + "";
            m_sptRange.enabled = true;

            m_BombCircle.showScale();
        }
        else
        {
            Vector3 v3 = m_twBombCirclePos.transform.localPosition;

            m_twBombCirclePos.from = v3;
            m_twBombCirclePos.value = v3;
            m_twBombCirclePos.ResetToBeginning();
            m_twBombCirclePos.to.x = toX;
            m_twBombCirclePos.to.y = toY;
            m_twBombCirclePos.enabled = true;

            m_txtBombNum.text = (bombTimes + 1) + "";
            m_twBombCircleScale.ResetToBeginning();
            m_twBombCircleScale.enabled = true;
        }

        m_iBombPosIdx++;

        return true;
    }

    public void doExplo( bool isLastOnce = false)
    {
        DebugConsole.LogWarning("<>[]<>炸彈蟹doExplo, isLastOnce = " + isLastOnce);

        m_sptRange.enabled = false;

        m_aniEfft.ResetToBeginning(true);
        m_aniEfft.gameObject.SetActive(true);
        m_aniEfft.enabled = true;

        if (isLastOnce)
        {
            // Only the last blast schedules clean-up and hides the circle and the crab.
            m_aniEfft.callWhenFinished = setCanClear;

            m_goBombCircle.SetActive(false);
            m_twBombRotate.gameObject.SetActive(false);
        }
    }

    
    private void _bigToBeGotten()
    {
        _beGotten(false);
    }

    protected override void _beGotten(bool dieRightNow = false)
    {
        //距離玩家最近, 魚放大, 顯示魚吃到魚的動畫且停在左右畫面.
        m_AniScript.sprite.enabled = false;
        m_twBombRotate.ResetToBeginning();
        m_twBombRotate.gameObject.SetActive(true);

    }

    private void _onFishMoveOK()
    {
        StopCoroutine("_onShootMoveOK");

        StartCoroutine(_onShootMoveOK());
    }

    /// <summary>
    /// Runs when the circle reaches a new target. The range is shown and scaled in again there,
    /// then the same delay as the first shot starts.
    /// </summary>
    private void _onChgSit()
    {
        m_sptRange.enabled = true;
        m_BombCircle.showScale();

        _onFishMoveOK();
    }

    private IEnumerator _onShootMoveOK()
    {
        yield return new WaitForSeconds(2f);
        _CallSendBlastREQ();
        StopCoroutine("_onShootMoveOK");
    }

    private void _CallSendBlastREQ()
    {
        // Puts the fish at the origin in case the 10-second fallback fires before its move tween
        // finishes.
        if (m_tf != null && m_tf.localPosition != Vector3.zero) { m_tf.localPosition = Vector3.zero; }

        if (m_tfAniEfft != null)
        {
            // Places the blast effect on the circle's current position, so the explosion plays
            // where the circle is.
            m_tfAniEfft.localPosition = m_twBombCirclePos.transform.localPosition;
        }
        // The callback is cleared after one use, and both the delay and the fallback are
        // cancelled. Whichever path arrives first sends the request, and a later one finds no
        // callback.
        if (m_ShootCB != null)
        {
            m_ShootCB(m_iBulletID);
            m_ShootCB = null;
            StopAllCoroutines();
            CancelInvoke("_CallSendBlastREQ");
        }
    }
    public Vector3 BombEffectPos { get { return m_tfAniEfft.localPosition; } }
    public Vector3 ShootToPos
    {
        get
        {
            // The modulo cycles through the presets; with 5 positions, index 7 gives entry 2.
            int idx = m_iBombPosIdx % m_vecBombPos.Count;
            return m_vecBombPos[idx];
        }
    }
    public int BombTimes { get { return m_iBombPosIdx; } }
    public delegate void cbFuncShoot(int bulletID);
}
