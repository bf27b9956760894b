using UnityEngine;
using igamingslib;

/// <summary>
/// The Pirate sounds, played on the shared sound manager: sounds on its sound channel, the wheel
/// music and the anticipation sound looping on order channels.
/// </summary>
public class Pirate_SoundMgr : MonoBehaviour
{
    public AudioClip BGM_WHEEL;
    public AudioClip SE_SPECIAL_REEL;
    public AudioClip SE_REEL_STOP;
    public AudioClip SE_SPECIAL_SYMBOL_STOP;
    public AudioClip SE_WIN_LINE;
    public AudioClip SE_BONUS_START;
    public AudioClip[] SE_WIN_SYMBOL;	// by symbol id

    public void Play(AudioClip clip)
    {
        SoundManager.Instance().PlaySound(clip);
    }

    public void PlayWheelBGM()
    {
        SoundManager.Instance().PlaySoundByOrder(enSound_Order.Order_01, BGM_WHEEL, 0f, true);
    }

    public void StopWheelBGM()
    {
        SoundManager.Instance().StopSoundbyOrder((int)enSound_Order.Order_01);
    }

    public void PlaySpecialReelSE()
    {
        SoundManager.Instance().PlaySoundByOrder(enSound_Order.Order_02, SE_SPECIAL_REEL, 0f, true);
    }

    public void StopSpecialReelSE()
    {
        SoundManager.Instance().StopSoundbyOrder((int)enSound_Order.Order_02);
    }
}
