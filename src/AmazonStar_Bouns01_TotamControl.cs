/*
 * Plays a bonus totem's sprite animations. PlaySymbolAnime records the animation description and
 * plays a break or glow sound chosen from its prefix. It then configures the sprite tool with the
 * bonus atlas and one of two end callbacks, and starts, resumes or pauses playback. Atlas and
 * sounds come through the owning game control, m_bouns01_GameControl.
 */
using UnityEngine;
[RequireComponent(typeof(AmazonStar_UISpriteAnimation))]
public class AmazonStar_Bouns01_TotamControl : AmazonStar_Bouns_SymbolControlTemplate 
{
    /// <summary>
    /// Starts with the first bonus animation entry and caches the sprite tool, which the
    /// RequireComponent attribute keeps present.
    /// </summary>
    private void Awake()
    {
        m_animeOfPlaying = AmazonStar_Define.BounsGame_SymbolAnime[0];
        m_spriteAnimeTool = GetComponent<AmazonStar_UISpriteAnimation>();
    }




	public AmazonStar_Bouns01_GameControl 	m_bouns01_GameControl;
	
	public override void PlaySymbolAnime( bool isLoop, AmazonStar_AnimeInfo animeInfo, bool needCallBackWhenEndForSpLoop = false, bool needPlay = true, int startFrame = 0, int loopTime = 0)
	{
        m_spriteAnimeTool.Pause();
		m_animeOfPlaying	=	animeInfo;
		m_spriteAnimeTool.enabled = true; 
		
		AudioClip sound;
		if(animeInfo.m_strOfAnimePrefix.StartsWith("TotemBroke_"))
		{
            sound = m_bouns01_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager._bouns01TotamBreak; 
		}
		else
		{
            sound = m_bouns01_GameControl.m_bounsManager.m_GameManager.GlobalResource.SoundManager._bouns01TotamGlow; 
		}
		
		m_bouns01_GameControl.PlaySound(sound);
		
		// The flag picks which end callback the tool receives: CallBackWhenForSpLoop or
		// CallBackWhenAnimeEnd.
		if(needCallBackWhenEndForSpLoop == true)	
		{
			m_spriteAnimeTool.ChangePlayInfo( isLoop, loopTime, m_bouns01_GameControl.m_bounsManager.m_GameManager.GlobalResource.m_atlasOfBounsGame[ animeInfo.m_indexOfAtlasOfAnime] , animeInfo.m_strOfAnimePrefix, animeInfo.m_intOfMinOfAnimeFrame, animeInfo.m_intOfMaxOfAnimeFrame, animeInfo.m_spFrame, startFrame, 0, null, CallBackWhenForSpLoop);
		}
		else
		{
		    
			m_spriteAnimeTool.ChangePlayInfo( isLoop, loopTime, m_bouns01_GameControl.m_bounsManager.m_GameManager.GlobalResource.m_atlasOfBounsGame[ animeInfo.m_indexOfAtlasOfAnime] , animeInfo.m_strOfAnimePrefix, animeInfo.m_intOfMinOfAnimeFrame, animeInfo.m_intOfMaxOfAnimeFrame, animeInfo.m_spFrame, startFrame, 0, null, CallBackWhenAnimeEnd );
		}
		
		// The sound above has already played, so a paused load still makes noise.
		if( needPlay == false )
		{
            m_spriteAnimeTool.Pause();
			return;
		}
		
		// startFrame 0 rewinds and plays from the first frame; any other value continues from the
		// configured start frame.
		if(startFrame == 0)
		{
		
			m_spriteAnimeTool.ResetToBeginning(false, true);
		}
		else
		{
			m_spriteAnimeTool.JustPlay();
		}
	}
}
