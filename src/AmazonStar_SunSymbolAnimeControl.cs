/*
 * Drives one sprite-animation object that plays either a sun effect or a wild effect over the
 * reels, taking frames, speed, sound and backdrop from the shared animation table. StartEffect
 * picks the branch, starts the sound and hands the chosen entry to PlaySymbolAnime.
 * PlaySymbolAnime configures the sibling animator and, for plays that ask for it, routes the end
 * of each pass back to CallBackWhenAnimeEnd. That callback picks the next entry by the name of the
 * one just finished: the sun branch keeps alternating between two entries, while the wild branch
 * switches once to a looping entry with no further callback. StopEffect removes the reel effects,
 * hides the object and leaves the animator idle on its first frame.
 */
using UnityEngine;

[RequireComponent(typeof(AmazonStar_UISpriteAnimation))]
[RequireComponent(typeof(UISprite))]    //用以將變數sprite設定為該物件身上是UISprite的component
public class AmazonStar_SunSymbolAnimeControl : MonoBehaviour
{
    /// <summary>
    /// Supplies the game manager (sound manager and symbol atlases) and the reel circle effect
    /// shown and hidden by slot 6.
    /// </summary>
    public AmazonStar_WheelsControl wheelsControl;
    public GameObject m_bgOfWild;
    /// <summary>
    /// Wheel color tweens: on a sun start each is rewound and enabled; on stop each is rewound to
    /// its start values.
    /// </summary>
    public TweenColor[] m_WheelsTweenColor;

    private AmazonStar_UISpriteAnimation m_spriteAnimeTool;
    private UISprite sprite;

    /// <summary>
    /// Entry last handed to PlaySymbolAnime. CallBackWhenAnimeEnd compares its name to choose what
    /// plays next. Awake and StopEffect set it back to the sun single-round entry.
    /// </summary>
    private AmazonStar_AnimeInfo m_animeOfPlaying;

    /// <summary>
    /// Lets public methods run Awake through MakeAwake when they are called before Unity has run
    /// Awake, for example while the object is still inactive.
    /// </summary>
    private bool isAwake;
    /// <summary>
    /// Remembers which branch started, so StopEffect hides the reel circle effect only after a sun
    /// play.
    /// </summary>
    private bool isPlaySun;

    void Awake()
    {
        m_spriteAnimeTool = gameObject.GetComponent<AmazonStar_UISpriteAnimation>();
        sprite = gameObject.GetComponent<UISprite>();

        m_animeOfPlaying = AmazonStar_Define.SlotGame_SymbolAnime[(int)AmazonStar_Define.SYMBOL_ANIME_ID.SUN_ON_SPRED_ON_SINGLE_ROUND];

        isAwake = true;
    }

    void MakeAwake()
    {
        if(!isAwake)
        {
            Awake();
        }
    }


    //-------------------------

    public void StartEffect(bool isSun)
    {
        Debug.Log("StartEffect");
        MakeAwake();

        AmazonStar_AnimeInfo animeInfo;
        AudioClip sound;
        int speed = 0;

        isPlaySun = isSun;

        // Sun: 30 fps, wild backdrop hidden, object centred, and every wheel color tween restarted
        // from its beginning.
        if (isPlaySun)
        {
            speed = 30;

            m_bgOfWild.SetActive(false);
            transform.localPosition = Vector3.zero;

            for (int i = 0; i < m_WheelsTweenColor.Length; i++ )
            {
                m_WheelsTweenColor[i].ResetToBeginning();
                m_WheelsTweenColor[i].enabled = true;
            }

            animeInfo = AmazonStar_Define.SlotGame_SymbolAnime[(int)AmazonStar_Define.SYMBOL_ANIME_ID.SUN_ON_SPRED_ON_SINGLE_ROUND];
            wheelsControl.ShowSymbolEffect(6);

            sound = wheelsControl.m_GameManager.GlobalResource.SoundManager._scatterSymbolAnime_Sun;
        }
        else
        {
            // Wild: 10 fps, backdrop shown, object raised 30 units.
            speed = 10;

            m_bgOfWild.SetActive(true);
            transform.localPosition = new Vector3(0f, 30f, 0f);

            animeInfo = AmazonStar_Define.SlotGame_SymbolAnime[(int)AmazonStar_Define.SYMBOL_ANIME_ID.WILD_ON_BETLINE_ON_MAIN_IN_FREE];

            sound = wheelsControl.m_GameManager.GlobalResource.SoundManager._mainGameSymbolAnime_Wizard;
        }

        wheelsControl.m_GameManager.GlobalResource.SoundManager.Play(sound,false);

        // The object is activated before playing so the animator's Update can run. startFrame 0
        // makes PlaySymbolAnime restart from the entry's first frame.
        gameObject.SetActive(true);
        PlaySymbolAnime(true, animeInfo, true, 0, 0, speed);
    }

    public void StopEffect()
    {
        MakeAwake();
        if (isPlaySun)
        {
            wheelsControl.HideCircleEffect(6);
        }
        for (int i = 0; i < m_WheelsTweenColor.Length; i++)
        {
            m_WheelsTweenColor[i].ResetToBeginning();
        }

        gameObject.SetActive(false);
        // Reset marks the animator active again, so Pause has to come after it to leave it idle on
        // its first frame.
        m_animeOfPlaying = AmazonStar_Define.SlotGame_SymbolAnime[(int)AmazonStar_Define.SYMBOL_ANIME_ID.SUN_ON_SPRED_ON_SINGLE_ROUND];
        m_spriteAnimeTool.RebuildSpriteList();
        m_spriteAnimeTool.Reset();
        m_spriteAnimeTool.Pause();
    }

    //----------------------

    /// <summary>
    /// 接收到回馈消息dg_AnimeEnd 回调
    /// </summary>
    void CallBackWhenAnimeEnd()
    {
        MakeAwake();
        // The animator is disabled and its end callback cleared first. If none of the names below
        // match, it stays stopped. A match re-enables it through PlaySymbolAnime.
        m_spriteAnimeTool.enabled = false;
        m_spriteAnimeTool.m_callback = null;

        // Checks run in order. A sun play goes single-round → [35] → spread-off → [35] →
        // spread-off …, because [35] leads to spread-off and both of those lead back to [35].
        if (m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolAnime[35].m_animeName)
        {
            PlaySymbolAnime(true, AmazonStar_Define.SlotGame_SymbolAnime[(int)AmazonStar_Define.SYMBOL_ANIME_ID.SUN_ON_SPRED_OFF], true, 0, 0, 30);
            return;
        }

        if (m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolAnime[(int)AmazonStar_Define.SYMBOL_ANIME_ID.SUN_ON_SPRED_ON_SINGLE_ROUND].m_animeName || m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolAnime[(int)AmazonStar_Define.SYMBOL_ANIME_ID.SUN_ON_SPRED_OFF].m_animeName)
        {
            PlaySymbolAnime(true, AmazonStar_Define.SlotGame_SymbolAnime[35], true, 0, 0, 30);
            return;
        }

        // The wild entry chains once, to [38] looping with no end callback, so nothing follows it.
        if (m_animeOfPlaying.m_animeName == AmazonStar_Define.SlotGame_SymbolAnime[(int)AmazonStar_Define.SYMBOL_ANIME_ID.WILD_ON_BETLINE_ON_MAIN_IN_FREE].m_animeName)
        {
            PlaySymbolAnime(true, AmazonStar_Define.SlotGame_SymbolAnime[38], false, 0, 0, 10);
            return;
        }
    }

    /// <summary>
    /// 设置Sprite动画
    /// </summary>
    /// <param name="isLoop">是否循环</param>
    /// <param name="animeInfo">动画资料</param>
    /// <param name="needCallBackWhenEnd">是否接收来自动画的回调</param>
    /// <param name="startFrame">开始帧</param>
    /// <param name="loopTime">循环次数</param>
    /// <param name="fps">播放速度</param>
    public void PlaySymbolAnime(bool isLoop, AmazonStar_AnimeInfo animeInfo, bool needCallBackWhenEnd = false, int startFrame = 0, int loopTime = 0, int fps = 30)
    {
        MakeAwake();
        // Paused, given the new rate and entry, then restarted. ResetToBeginning is used when
        // startFrame is 0. Otherwise JustPlay continues from startFrame, which ChangePlayInfo has
        // already set as the current frame.
        m_spriteAnimeTool.Pause();

        m_animeOfPlaying = animeInfo;

        m_spriteAnimeTool.m_FPS = fps;
        m_spriteAnimeTool.enabled = true;

        // Both calls pass the entry's atlas index, prefix, frame range and special frame, with no
        // special-frame callback. They differ only in whether CallBackWhenAnimeEnd is attached.
        if (needCallBackWhenEnd)
        {
            m_spriteAnimeTool.ChangePlayInfo(isLoop, loopTime, wheelsControl.m_GameManager.GlobalResource.m_atlasOfSymbol[animeInfo.m_indexOfAtlasOfAnime], animeInfo.m_strOfAnimePrefix, animeInfo.m_intOfMinOfAnimeFrame, animeInfo.m_intOfMaxOfAnimeFrame, animeInfo.m_spFrame, startFrame, 0, null, CallBackWhenAnimeEnd);
        }
        else
        {
            m_spriteAnimeTool.ChangePlayInfo(isLoop, loopTime, wheelsControl.m_GameManager.GlobalResource.m_atlasOfSymbol[animeInfo.m_indexOfAtlasOfAnime], animeInfo.m_strOfAnimePrefix, animeInfo.m_intOfMinOfAnimeFrame, animeInfo.m_intOfMaxOfAnimeFrame, animeInfo.m_spFrame, startFrame, 0, null, null);
        }

        if (startFrame == 0)
        {
            m_spriteAnimeTool.ResetToBeginning();
        }
        else
        {
            m_spriteAnimeTool.JustPlay();
        }
    }
}
