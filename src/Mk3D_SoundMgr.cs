using UnityEngine;

/// <summary>
/// The Monkey3D scene's sound clips: the battle music of each enemy.
/// </summary>
public class Mk3D_SoundMgr : MonoBehaviour
{
    public AudioClip BGM_GOD;
    public AudioClip BGM_DRAGON;
    public AudioClip BGM_PRINCESS;
    public AudioClip BGM_SPIDER;
}
