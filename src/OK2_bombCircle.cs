/*
 * Keeps a bomb-range circle pinned to a fixed offset on a rotating transform, and replays the
 * circle's scale tween on demand. Awake caches the circle's parent, disables the TweenScale and
 * adds a helper child under m_tfbombRotate. FixedUpdate uses that helper to convert the offset
 * into the circle's own parent space. showScale restarts the tween.
 */
using UnityEngine;

/// <summary>
/// 炸彈蟹 爆炸範圍 顯示用
/// </summary>
public class OK2_bombCircle : MonoBehaviour
{
    public Vector3      DEF_RANGE_OF_BOMB_SIT;

    public Transform    m_tfbombRotate;

    private Transform   m_tf;
    private Transform   m_tfPosSet;
    private Transform   m_tfParent;

    private TweenScale  m_twScale;

    // Use this for initialization
    void Awake()
    {
        if (m_tfbombRotate == null) { Debug.LogError("請把負責顯示旋轉螃蟹的Transform拖進m_tfbombRotate"); }

        m_tf = transform;
        m_tfParent = m_tf.parent;

        if (m_twScale == null)
        {
            m_twScale = gameObject.GetComponent<TweenScale>();
            if (m_twScale == null) { Debug.LogError("m_twScale is null"); }
            m_twScale.enabled = false;
        }

        //------------------------------
        GameObject goPosSet = NGUITools.AddChild(m_tfbombRotate.gameObject, true);
        goPosSet.name = "__PositionSet__";
        m_tfPosSet = goPosSet.transform;
        m_tfPosSet.localScale = Vector3.one;
    }

    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // Parenting the helper under the rotating transform puts the offset in rotated space.
        // Reparenting to the circle's parent keeps the world position. The helper's localPosition
        // then equals where the circle must sit.
        m_tfPosSet.parent = m_tfbombRotate;
        m_tfPosSet.localPosition = DEF_RANGE_OF_BOMB_SIT;
        
        m_tfPosSet.parent = m_tfParent ;
        m_tf.localPosition = m_tfPosSet.localPosition;
    }

    public void showScale()
    {
        if (m_twScale == null)
        {
            m_twScale = gameObject.GetComponent<TweenScale>();
        }

        // Rewinding first makes every call replay the whole scale-in, even while a previous run is
        // still playing.
        m_twScale.ResetToBeginning();
        m_twScale.enabled = true;
    }
}
