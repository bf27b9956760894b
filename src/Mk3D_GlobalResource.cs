using UnityEngine;

/// <summary>
/// The Monkey3D scene's shared resources: the round label and the sound clips.
/// </summary>
public class Mk3D_GlobalResource : MonoBehaviour
{
    private static Mk3D_GlobalResource m_Instance;
    public static Mk3D_GlobalResource Instance
    {
        get
        {
            return m_Instance;
        }
    }

    public UILabel m_txtRoundNo;
    public Mk3D_SoundMgr SndMgr;

    void Awake()
    {
        m_Instance = this;
    }
}
