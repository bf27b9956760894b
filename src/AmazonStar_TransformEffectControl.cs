/*
 * Plays the full-screen transition into a bonus or free game. After a 1.5 s wait it enables the
 * mask collider and shows the matching pair of banner halves. StartTransform then slides both
 * halves in from off screen, starts clearing the scatter reels and plays the entry sound, holds,
 * and slides the halves back out. When the outgoing slide's duration has passed, transformEndCB
 * runs, the mask is disabled and the group hidden. ShowEffect is an iterator, so it must be
 * started as a coroutine for any of this to happen.
 */
using UnityEngine;
using System.Collections;

public class AmazonStar_TransformEffectControl : MonoBehaviour {

    #region 成员变量

    public enum TransformTo
    {
        TRANSFORM_TO_BOUNS,
        TRANSFORM_TO_FREE_GAME
    }
    public delegate void te_CallBack();

    /// <summary>
    /// Root of the whole effect: activated at the start and hidden at the very end.
    /// </summary>
    public GameObject m_Group;
    public AmazonStar_GameManager m_GameManager;
    public AmazonStar_GlobalResource m_GlobalResource;

    /// <summary>
    /// 上半部分从右侧飞入
    /// </summary>
    public TweenPosition m_tpUpPart;

    /// <summary>
    /// 下半部分从右侧飞入
    /// </summary>
    public TweenPosition m_tpDownPart;

    /// <summary>
    /// Bonu上半部分
    /// </summary>
    public GameObject m_BounsUpPart;

    /// <summary>
    /// Bonu下半部分
    /// </summary>
    public GameObject m_BounsDownPart;

    /// <summary>
    /// FreeGame上半部分
    /// </summary>
    public GameObject m_FreeUpPart;

    /// <summary>
    /// FreeGame下半部分
    /// </summary>
    public GameObject m_FreeDownPart;

    /// <summary>
    /// 从彰显位置到进入屏幕的延迟
    /// </summary>
    public float delayTimeForIn;

    /// <summary>
    /// 转场结束时的回调
    /// </summary>
    public te_CallBack transformEndCB; 

    /// <summary>
    /// Enabled only from the end of the first wait until the transition finishes.
    /// </summary>
    public BoxCollider2D m_colliderOfMask;


    #endregion 成员变量

    

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //
    //--------------------------
    //

    public IEnumerator ShowEffect(TransformTo transformTo)
    {

        m_Group.SetActive(true);

        yield return new WaitForSeconds(1.5f);

        // Exactly one pair of halves stays active, chosen by the target mode.
        m_colliderOfMask.enabled = true;


        //显示
        switch (transformTo)
        {
            case TransformTo.TRANSFORM_TO_FREE_GAME:
                m_FreeUpPart.SetActive(true);
                m_FreeDownPart.SetActive(true);

                m_BounsUpPart.SetActive(false);
                m_BounsDownPart.SetActive(false);
                break;
            case TransformTo.TRANSFORM_TO_BOUNS:
                m_FreeUpPart.SetActive(false);
                m_FreeDownPart.SetActive(false);

                m_BounsUpPart.SetActive(true);
                m_BounsDownPart.SetActive(true);
                break;
        }


        StartCoroutine(StartTransform());  
       
    }

    IEnumerator StartTransform()
    {
        yield return new WaitForSeconds(delayTimeForIn);


        //开始效果
        m_tpUpPart.from = new Vector2(0, 300f);
        // In: the upper half moves from y 300 to -26.6 and the lower half from -300 to 15. The
        // exit swaps from and to.
        m_tpUpPart.to = new Vector2(0, -26.6f);

        m_tpDownPart.from = new Vector2(0, -300f);
        m_tpDownPart.to = new Vector2(0, 15f);

        m_tpUpPart.ResetToBeginning();
        m_tpDownPart.ResetToBeginning();

        m_tpUpPart.enabled = true;
        m_tpDownPart.enabled = true;

        // Both halves are timed by the upper tween's duration alone.
        yield return new WaitForSeconds(m_tpUpPart.duration);

        // Clearing the scatter reels runs as its own coroutine and is not waited for.
        StartCoroutine(m_GameManager.scatterWheelsControl.ScatterWheelsOutASAP(0.5f));
        m_GlobalResource.SoundManager.Play(m_GlobalResource.SoundManager._scatterIntoFreeOrBouns);


        // The banners hold on screen for 2 s before sliding out.
        yield return new WaitForSeconds(2f);




        //结束
        m_tpUpPart.to = new Vector2(0, 300);
        m_tpUpPart.from = new Vector2(0, -26.6f);

        m_tpDownPart.to = new Vector2(0, -300);
        m_tpDownPart.from = new Vector2(0, 15f);

        m_tpUpPart.ResetToBeginning();
        m_tpDownPart.ResetToBeginning();

        m_tpUpPart.enabled = true;
        m_tpDownPart.enabled = true;

        yield return new WaitForSeconds(m_tpUpPart.duration);

        // The callback runs before the mask is disabled and the group hidden.
        if (transformEndCB != null)
        {
            transformEndCB();
        }

        m_colliderOfMask.enabled = false;

        m_Group.SetActive(false);
    }

}
