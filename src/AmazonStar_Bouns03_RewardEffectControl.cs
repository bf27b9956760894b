/*
 * Plays the reward sequence of the final bonus stage as a chain of waits. The big sun fades in and
 * animates, the small suns fade in together, and a gold-flow sprite animation plays. Its end
 * callback then slides the gold mountain, after which the win label fades in at the centre, moves
 * away and the total is refreshed. Half a second later the end delegate runs. Each wait uses a
 * tween's duration, except the gold flow, which moves on through its sprite-animation callback.
 * `ResetAllEffect` rewinds every part.
 */
using UnityEngine;
using System.Collections;

public class AmazonStar_Bouns03_RewardEffectControl : MonoBehaviour {
    public AmazonStar_Bouns03_GameControl m_bouns03_GameControl;
    public GameObject m_bigSun;
    public GameObject[] m_smallSun;
    public GameObject m_goldFlow;
    public GameObject m_goldMountain;
    /// <summary>
    /// Stored by `StartEffect` and written into the win label once the gold mountain has arrived.
    /// </summary>
    public int m_totalWinThisTime = 0;
    public delegate void boGame3CB();
    /// <summary>
    /// Runs once at the very end of the sequence and is skipped when null; the level-3 control sets
    /// it to `EndStage`.
    /// </summary>
    public boGame3CB boGame_Lv3_EffectEndCB;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void StartEffect(int winThisTime)
    {
        m_totalWinThisTime = winThisTime;
        StartCoroutine(StartRun());
    }
    IEnumerator StartRun()
    {
        TweenAlpha ta_bigSun = m_bigSun.GetComponent<TweenAlpha>();
        ta_bigSun.from = 0;
        ta_bigSun.to = 1;
        ta_bigSun.ResetToBeginning();
        ta_bigSun.enabled = true;
        AudioClip sound = m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager._bouns03BigSun;
        m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager.Play(sound);
        // Waits for the big sun fade to finish before starting its sprite animation.
        yield return new WaitForSeconds(ta_bigSun.duration);
        //launch big sun
        AmazonStar_UISpriteAnimation animeTool_bigSun = m_bigSun.GetComponent<AmazonStar_UISpriteAnimation>();
        animeTool_bigSun.JustPlay();
        // Waits twice the fade duration, not the sprite animation's length; a 0.5 s fade gives a 1
        // s wait.
        yield return new WaitForSeconds(ta_bigSun.duration*2);
        //launch small sun
        TweenAlpha ta_smallSun = m_smallSun[0].GetComponent<TweenAlpha>();
        for(int i = 0; i < m_smallSun.Length;i++)
        {
            // All small suns fade in together. After the loop the variable holds the last sun's
            // tween, so the wait below uses that tween's duration.
            ta_smallSun = m_smallSun[i].GetComponent<TweenAlpha>();
            ta_smallSun.from = 0;
            ta_smallSun.to = 1;
            ta_smallSun.ResetToBeginning();
            ta_smallSun.enabled = true;
        }
        yield return new WaitForSeconds(ta_smallSun.duration);
        //gold flow
        AmazonStar_AnimeInfo animeInfo = AmazonStar_Define.BounsGame_SymbolAnime[26];
        AmazonStar_UISpriteAnimation animeTool_goldFlow = m_goldFlow.GetComponent<AmazonStar_UISpriteAnimation>();
        // `AfterGoldFlow` is passed as the end callback, so the next step starts when this
        // animation finishes instead of after a timed wait.
        animeTool_goldFlow.ChangePlayInfo(false, 0, null, animeInfo.m_strOfAnimePrefix, animeInfo.m_intOfMinOfAnimeFrame, 
            animeInfo.m_intOfMaxOfAnimeFrame,-1,-1,0,null,AfterGoldFlow);
        animeTool_goldFlow.JustPlay();
        animeTool_goldFlow.enabled = true;
    }
    void AfterGoldFlow()
    {
        
        //gold mountain
        TweenPosition tp = m_goldMountain.GetComponent<TweenPosition>();
        tp.ResetToBeginning();
        tp.enabled = true;

        StartCoroutine(AfterGoldMountain(tp.duration));

        //播放地动山摇的声音
        AudioClip sound = m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsShowGoldMontain;
        m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager.Play(sound);
    }
    IEnumerator AfterGoldMountain(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // The label is placed at the origin before fading in, rather than at a statue slot.
        m_bouns03_GameControl.m_bounsManager.m_gObjLabelOfThisWin.transform.localPosition = new Vector2(0,0);
        m_bouns03_GameControl.m_bounsManager.m_gObjLabelOfThisWin.GetComponent<UILabel>().text = m_totalWinThisTime.ToString();
        TweenAlpha ta_label = m_bouns03_GameControl.m_bounsManager.m_gObjLabelOfThisWin.GetComponent<TweenAlpha>();
        ta_label.from = 0;
        ta_label.to = 1;

        ta_label.ResetToBeginning();
        ta_label.enabled = true;

        yield return new WaitForSeconds(ta_label.duration);
        TweenPosition tp_label = m_bouns03_GameControl.m_bounsManager.m_gObjLabelOfThisWin.GetComponent<TweenPosition>();
        // Moves the label from the centre to whatever target the `TweenPosition` is configured
        // with.
        tp_label.from = m_bouns03_GameControl.m_bounsManager.m_gObjLabelOfThisWin.transform.localPosition;
        tp_label.ResetToBeginning();
        tp_label.enabled = true;

        //播放移动金币的声音
        AudioClip sound = m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsNumberMove;
        m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager.Play(sound);

        yield return new WaitForSeconds(tp_label.duration);
        m_bouns03_GameControl.m_bounsManager.ShowTotalWin();

        //播放金币增加的声音
        sound = m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager._bounsNumberAdd;
        m_bouns03_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager.Play(sound);

        // Leaves half a second after the total updates before the end callback closes the bonus.
        yield return new WaitForSeconds(0.5f);

        if (boGame_Lv3_EffectEndCB != null)
        {
            boGame_Lv3_EffectEndCB();
        }
    }
    /// <summary>
    /// Pauses and rewinds every part of the effect. The gold-flow sprite list is rebuilt and set to
    /// sprite 0, and the mountain tween is rewound.
    /// </summary>
    public void ResetAllEffect()
    {
        m_bigSun.GetComponent<AmazonStar_UISpriteAnimation>().Pause();
        m_bigSun.GetComponent<TweenAlpha>().ResetToBeginning();
        for (int i = 0; i < m_smallSun.Length; i++)
        {
            m_smallSun[i].GetComponent<TweenAlpha>().ResetToBeginning();
        }

        m_goldFlow.GetComponent<AmazonStar_UISpriteAnimation>().RebuildSpriteList();
        m_goldFlow.GetComponent<AmazonStar_UISpriteAnimation>().ChangeSprite(0);
        m_goldFlow.GetComponent<AmazonStar_UISpriteAnimation>().Pause();

        m_goldMountain.GetComponent<TweenPosition>().ResetToBeginning();
    }
}
